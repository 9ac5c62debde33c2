/*
 * Loads name pools from the Resources JSON "Json/JsonName" in Start and returns random names. An
 * eastern name joins a random surname with a random given name from the gender's single or double
 * list; a western name is a single draw from the gender's list. The pools are MiniJSON
 * List<object> values turned into strings with ToString. The getters need Start to have run first,
 * because the lists are null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using KyleMiniJSON;

public class RandomGetName : MonoBehaviour
{

    private List<object> _surnameList;
    private List<object> _estGirlSingleNameList;
    private List<object> _estGirlDoubleNameList;

    //东方男名
    private List<object> _estBoySingleNameList;
    private List<object> _estBoyDoubleNameList;


    //西方女名
    private List<object> _westGirlsNameList;
    //西方男名
    private List<object> _westBoysNameList;

    /// <summary>
    /// These hold the last drawn indices and are only used inside each getter call.
    /// </summary>
    private int _randomSurnameNum;
    private int _randomNameNum;

    public static RandomGetName Instance;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        getJsonData();
    }

    //东方男性名字
    public string RandomGetEstBoyName(bool isDouble)
    {
        // Random.Range on ints excludes the maximum, so the index lies in 0..Count-1; an empty
        // list gives index 0, and reading it throws ArgumentOutOfRangeException.
        _randomSurnameNum = UnityEngine.Random.Range(0, _surnameList.Count);
        if (isDouble)
        {
            _randomNameNum = UnityEngine.Random.Range(0, _estBoyDoubleNameList.Count);
            return _surnameList[_randomSurnameNum].ToString() + _estBoyDoubleNameList[_randomNameNum].ToString();
        }
        else
        {
            _randomNameNum = UnityEngine.Random.Range(0, _estBoySingleNameList.Count);
            return _surnameList[_randomSurnameNum].ToString() + _estBoySingleNameList[_randomNameNum].ToString();
        }
    }

    //东方的女性名字
    public string RandomGetEstGirlName(bool isDouble)
    {
        _randomSurnameNum = UnityEngine.Random.Range(0, _surnameList.Count);
        if (isDouble)
        {
            _randomNameNum = UnityEngine.Random.Range(0, _estGirlDoubleNameList.Count);
            return _surnameList[_randomSurnameNum].ToString() + _estGirlDoubleNameList[_randomNameNum].ToString();
        }
        else
        {
            _randomNameNum = UnityEngine.Random.Range(0, _estGirlSingleNameList.Count);
            return _surnameList[_randomSurnameNum].ToString() + _estGirlSingleNameList[_randomNameNum].ToString();
        }

    }

    //西方的女性名字
    public string RandomGetWestGirlName()
    {
        // Western names are drawn whole, with no surname added.
        _randomNameNum = UnityEngine.Random.Range(0, _westGirlsNameList.Count);
        return _westGirlsNameList[_randomNameNum].ToString();
    }

    //西方的男生名字
    public string RandomGetWestBoyName()
    {
        _randomNameNum = UnityEngine.Random.Range(0, _westBoysNameList.Count);
        return _westBoysNameList[_randomNameNum].ToString();
    }

    /// <summary>
    /// Expects a top-level "Est" object holding a "BaiJiaXing" list and "Girls" and "Boys" objects,
    /// each with "SingleName" and "DoubleName" lists, plus a "West" object holding "Girls" and
    /// "Boys" lists. A missing key throws from the dictionary indexer, and a value of another type
    /// becomes null through "as".
    /// </summary>
    void getJsonData()
    {
        TextAsset jsonFile = Resources.Load("Json/JsonName") as TextAsset;
        string allJsonStr = jsonFile.ToString();
        var dict = Json.Deserialize(allJsonStr) as Dictionary<string, object>;

        #region 东方名字
        Dictionary<string, object> estList = dict["Est"] as Dictionary<string, object>;

        //東方姓氏
        List<object> baiJiaXingList = estList["BaiJiaXing"] as List<object>;

        //东方女性名字
        Dictionary<string, object> estGirlList = estList["Girls"] as Dictionary<string, object>;
        Dictionary<string, object> estBoyList = estList["Boys"] as Dictionary<string, object>;

        List<object> estGirlSingleNameList = estGirlList["SingleName"] as List<object>;
        List<object> estGirlDoubleNameList = estGirlList["DoubleName"] as List<object>;

        //东方男性名字
        List<object> estBoySingleNameList = estBoyList["SingleName"] as List<object>;
        List<object> estBoyDoubleNameList = estBoyList["DoubleName"] as List<object>;
        #endregion

        #region 西方名字

        Dictionary<string, object> westList = dict["West"] as Dictionary<string, object>;

        List<object> westGirlsNameList = westList["Girls"] as List<object>;
        List<object> westBoysNameList = westList["Boys"] as List<object>;

        #endregion

        // The fields are assigned only after every lookup has succeeded, so a parse failure leaves
        // them unset.
        _surnameList = baiJiaXingList;

        _estGirlSingleNameList = estGirlSingleNameList;
        _estGirlDoubleNameList = estGirlDoubleNameList;

        _estBoySingleNameList = estBoySingleNameList;
        _estBoyDoubleNameList = estBoyDoubleNameList;

        _westGirlsNameList = westGirlsNameList;
        _westBoysNameList = westBoysNameList;
    }
}
