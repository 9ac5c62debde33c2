using UnityEngine;
using System;

public class LotteryRefresh : MonoBehaviour {
    public UILabel RefreshTimeLab;

    DateTime startTime;
    DateTime currentTime;

    float startCalTime;
    float currentCalTime;
    float refreshTimeInterval = 120.0f;
    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {

    }
    // Update is called once per frame
    void Update () {
	
	}
}
