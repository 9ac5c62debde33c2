using UnityEngine;

//a thrown feibiao: flies ahead of the runner, clearing what it hits, then is gone
public class FiebiaoCtr : MonoBehaviour
{
    float sideSpeed;

    void Start()
    {
        Destroy(gameObject, 2f);
    }

    //this throw veers off to one side instead of flying straight
    public void OneAnima()
    {
        sideSpeed = Random.Range(0, 2) == 0 ? -10 : 10;
    }

    void Update()
    {
        transform.localPosition += new Vector3(sideSpeed, 0, 150) * Time.deltaTime;
    }
}
