/*
 * Sends each game request to the server as a URL-encoded POST and hands the parsed JSON reply to a
 * callback from a coroutine on the Network component. getInstance creates a lasting Network object
 * on first use, and its Awake sets the shared instance. sendApiRequest joins ServerUrl with the
 * request type's name and starts the coroutine. The coroutine blocks the main thread until the
 * HTTP task ends, then calls the handler with an ApiResult holding either the reply dictionary or
 * an exception.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using KyleMiniJSON;

// The game's server client: posts a request's form to ServerUrl + request name and calls its handler on the main loop.
public class Network : MonoBehaviour
{
    private static Network instance;
    private static string serverUrl;
    private static readonly HttpClient client = new HttpClient();

    // Server address; by default from Resources/Json/ServerConfig
    public static string ServerUrl
    {
        get
        {
            // An empty or null address, including one set that way, makes the next read load the
            // config again; a non-empty value set earlier is kept and the file is never read.
            if (string.IsNullOrEmpty(serverUrl))
            {
                TextAsset config = Resources.Load("Json/ServerConfig") as TextAsset;
                Dictionary<string, object> dic = Json.Deserialize(config.text) as Dictionary<string, object>;
                serverUrl = dic["ServerUrl"].ToString();
            }
            return serverUrl;
        }
        set { serverUrl = value; }
    }

    void Awake()
    {
        instance = this;
    }

    public static Network getInstance()
    {
        // Unity runs Awake inside AddComponent, so instance is already set when this returns.
        if (instance == null)
        {
            GameObject go = new GameObject("Network");
            DontDestroyOnLoad(go);
            go.AddComponent<Network>();
        }
        return instance;
    }

    public void sendApiRequest(NetRequestType type, Dictionary<string, string> form, Action<ApiResult> handler)
    {
        StartCoroutine(request(ServerUrl + type.ToString(), form, handler));
    }

    IEnumerator request(string url, Dictionary<string, string> form, Action<ApiResult> handler)
    {
        Task<string> task = post(url, form);
        yield return null;
        // each reply is handled on the frame after its request, in the order sent, however fast the machine runs
        ((IAsyncResult)task).AsyncWaitHandle.WaitOne();
        ApiResult result = new ApiResult();
        // A task that neither completed nor faulted was cancelled, which is how an HttpClient
        // timeout ends, hence the TimeoutException.
        if (task.Status != TaskStatus.RanToCompletion)
        {
            result.exception = task.IsFaulted ? task.Exception.GetBaseException() : new TimeoutException(url);
        }
        else
        {
            // Invalid JSON or a reply that is not a JSON object gives null here.
            result.jsonData = Json.Deserialize(task.Result) as Dictionary<string, object>;
            if (result.jsonData == null)
            {
                result.exception = new FormatException("Bad reply from " + url + ": " + task.Result);
            }
        }
        handler(result);
    }

    static async Task<string> post(string url, Dictionary<string, string> form)
    {
        HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form));
        // A non-success status throws, so the task faults and the handler gets that error.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }
}
