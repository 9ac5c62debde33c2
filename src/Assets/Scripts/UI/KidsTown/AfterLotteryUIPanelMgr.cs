/*
 * Runs the pop-up that shows three lottery result sprites. Start caches the child panel's scale,
 * position and rotation tweens, aims the position tween from (0,26,0) to targetPos, then hides the
 * panel after 0.5 s. OpenDisplayLotteryUI must come after that setup: it fills the sprites, raises
 * the shop's second mask and scales the panel in. CloseDisplayLotteryUI plays the scale tween
 * backwards while the panel moves and spins, and a finish callback then hides the panel and the
 * second mask.
 */
using UnityEngine;
using System.Collections;

public class AfterLotteryUIPanelMgr : MonoBehaviour {

    public static AfterLotteryUIPanelMgr Instance;

    [SerializeField]
    private UISprite _lottery1Sprite;
    [SerializeField]
    private UISprite _lottery2Sprite;
    [SerializeField]
	private UISprite _lottery3Sprite;

    private TweenScale _ts;
    private TweenPosition _tp;
    private TweenRotation _tr;
    [SerializeField]
    private Transform targetPos;

    [SerializeField]
    private Transform childGO;

    /// <summary>
    /// Reusable delegate that points the scale tween's finish event at delayCloseDispalyLotteryUI
    /// by method name.
    /// </summary>
    private EventDelegate ed = new EventDelegate();

	void Awake () {
        Instance = this;
    }

	IEnumerator Start ()
	{
	    if (!childGO.gameObject.activeSelf)
	    {
	        childGO.gameObject.SetActive(true);
	    }

        if (!_lottery1Sprite ||
            !_lottery2Sprite ||
            !_lottery3Sprite)
        {
            Debug.LogError("_lottery1Sprite or _lottery2Sprite or _lottery3Sprite is Null !");
        }

        _ts = childGO.GetComponent<TweenScale>();
        _tp = childGO.GetComponent<TweenPosition>();
        _tr = childGO.GetComponent<TweenRotation>();
        // Same start point that OpenDisplayLotteryUI resets the panel to, so the fly-out always
        // begins from (0,26,0).
        _tp.from = new Vector3(0, 26, 0);
        _tp.to = targetPos.localPosition;

	    // The panel stays active for half a second before it is hidden again.
	    yield return new WaitForSeconds(0.5f);
	    childGO.gameObject.SetActive(false);
        
    }

    public void OpenDisplayLotteryUI(string spriteStr)
    {
        
        childGO.gameObject.SetActive(true);
        // Clearing first stops a close callback added by an earlier CloseDisplayLotteryUI from
        // firing when the forward play ends.
        _ts.onFinished.Clear();
        _ts.duration = 0.3f;

        // Expects at least three comma-separated sprite names, e.g. "a,b,c"; fewer parts make
        // arry[1] or arry[2] throw.
        string[] arry = spriteStr.Split(',');

        ShopUI.Instance.OpenSecondMask();
        _lottery1Sprite.spriteName = arry[0];
        _lottery2Sprite.spriteName = arry[1];
        _lottery3Sprite.spriteName = arry[2];

        childGO.localPosition = new Vector3(0, 26, 0);
        childGO.localRotation = Quaternion.Euler(Vector3.zero);
        _ts.PlayForward();
    }

    public void CloseDisplayLotteryUI()
    {
        ed.target = this;
        ed.methodName = "delayCloseDispalyLotteryUI";
        _ts.onFinished.Add(ed);
        // The reverse scale runs over 1 s instead of 0.3 s, giving the move and spin time to play.
        _ts.duration = 1;
        _ts.PlayReverse();
        _tp.ResetToBeginning();
        _tp.PlayForward();
        _tr.ResetToBeginning();
        _tr.PlayForward();
       
    }

    /// <summary>
    /// Called only through the tween finish event set up in CloseDisplayLotteryUI.
    /// </summary>
    private void delayCloseDispalyLotteryUI()
    {
        ShopUI.Instance.CloseSecondMask();
        childGO.gameObject.SetActive(false);
    }

}
