/*
 * Owns the HTTP job queue for the game. Start creates a child GameObject carrying an
 * HttpRequestManager and registers Complete as its finish callback. Requests are queued through
 * createRequest or AddOrder and only start processing once begin is called; killAllTask
 * disconnects. Every public call forwards to requestManager, which exists only after Start has
 * run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using WebClient;
using WebClient.API;

public class APIManager : MonoBehaviour
{
    private HttpRequestManager requestManager;

    private APIManager _instance;

    WebParameter	_param ;

    public APIManager instance
    {
        get
        {
            // The field is not static, so the getter returns this component, filling _instance on
            // the first read if Start has not yet done so.
            if (_instance == null)
            {
                _instance = this;
            }
            return _instance;
        }
    }

    public WebParameter param {
	    get {
		    if (_param == null) {   
			    _param = new WebParameter();
		    }
		    return _param;
	    }
    }

    public WebParameter test;

    void Start()
    {
        _instance = this;
        GameObject go = new GameObject("HTTPRequestManager");
        requestManager = go.AddComponent<HttpRequestManager>();
        go.transform.SetParent(gameObject.transform);

        requestManager.setCompleteFunc(Complete);
    }
    public bool createRequest<API_NAME>(API_NAME api) where API_NAME : WebClient.API.ApiRequestBase
    {
        AddOrder(api.GetJobParam);
        return true;
    }

    public void AddOrder(HttpJobParam param)
    {
        requestManager.JobOrder(param);
    }

    public void begin()
    {
        requestManager.Begin();
    }

    public void killAllTask()
    {
        requestManager.DisConnection();
    }

    protected void Complete(Queue<HttpJobParam> compList)
    {
    }

    public bool IsConnect()
    {
        return requestManager.IsConnect();
    }

}
