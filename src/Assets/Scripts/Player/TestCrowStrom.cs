/*
 * On enable, repeatedly spawns mEffect one unit below the current character, parented to it; each
 * pass waits a frame plus half a second and adds about 0.5 s plus deltaTime, stopping once the sum
 * reaches LastTime.
 */
using UnityEngine;
using System.Collections;

public class TestCrowStrom : MonoBehaviour 
{
    public GameObject mEffect;

    private float tempint;

    public float LastTime = 10f;

	void OnEnable () 
    {
        StartCoroutine("StartEffect");
	}

    private IEnumerator StartEffect()
    {
        var start = 0f;
        while (start<LastTime)
        {
            start += Time.deltaTime;
            yield return 1;
            yield return new WaitForSeconds(0.5f);
            start += 0.5f;

            tempint = Mathf.FloorToInt(start);

            var obj=Instantiate(mEffect) as GameObject;

            obj.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            obj.transform.localPosition = new Vector3(0, -1, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.SetActive(true);
        }
    }
}
