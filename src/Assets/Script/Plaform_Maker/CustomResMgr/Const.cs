/*
 * Declares five small enums, each starting at zero, with no logic joining them.
 */
using UnityEngine;

public enum IntroduceId
{
    XiaoMei = 0,
    Shengdan = 1,
    Shengui = 2,
    Yugang = 3,
    Luche = 4,
    Default = 5,
}

/// <summary>
/// Members without a value count up from TL = 0, so MM is 3 and ML is 8.
/// </summary>
public enum UIPOS
{
    TL = 0,
    TM,
    TR,
    MM,
    MR,
    BM,
    BR,
    BL,
    ML,
}

public enum RunningState
{
    Fly = 0,
    Variation,
    Default,
}

public enum HintZombieType
{
    Jackson = 0,
    Normal,
    Peri,
    Police,
}

public enum PowerType
{
    Variation=0,
}
