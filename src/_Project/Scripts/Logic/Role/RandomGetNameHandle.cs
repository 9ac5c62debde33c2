/*
 * On click, fills a UIInput with a random name drawn from either the "Name1" or the "Name2" list
 * under "Name" in the same JSON resource. The lists are loaded once in Start.
 */
using UnityEngine;
using KyleMiniJSON;
using System.Collections.Generic;

public class RandomGetNameHandle : MonoBehaviour
{
    private List<object> name1List = new List<object>();
    private List<object> name2List = new List<object>();

    [SerializeField]
    private UIInput nameLab;
    void Start()
    {
        loadJsonNameData();
    }

    void OnClick()
    {
        nameLab.value = randomGetName();
    }

    string randomGetName()
    {
        string name = "你大爷";
        // Random.Range(1, 3) yields 1 or 2, so each list is chosen half the time whatever its
        // size; the initial value of name is always overwritten.
        int value = UnityEngine.Random.Range(1, 3);
        if (value == 1)
        {
            name = name1List[UnityEngine.Random.Range(0, name1List.Count)].ToString();
        }
        else
        {
            name = name2List[UnityEngine.Random.Range(0, name2List.Count)].ToString();
        }
        return name;
    }

    /// <summary>
    /// Replaces the empty lists set at construction; if a key holds something other than a list,
    /// "as" leaves that field null.
    /// </summary>
    void loadJsonNameData()
    {
        TextAsset jsonFile = Resources.Load("Json/JsonName") as TextAsset;
        string allJsonStr = jsonFile.ToString();
        var dict = Json.Deserialize(allJsonStr) as Dictionary<string, object>;
        //东方名字
        Dictionary<string, object> estList = dict["Name"] as Dictionary<string, object>;
        name1List = estList["Name1"] as List<object>;
        name2List = estList["Name2"] as List<object>;
    }

}
