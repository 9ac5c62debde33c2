/*
 * On enable, sets the car material's main texture from GameManger.Instance.GameLevel. Levels 1 to
 * 4 pick one of four textures; any other level leaves the texture as it is.
 */
using UnityEngine;

public class ChangeCarByUpgrade : MonoBehaviour {

	public Material CarMat;
	public Texture GradeOneText;
	public Texture GradeTwoText;
	public Texture GradeThreeText;
	public Texture GradeFourText;

	void OnEnable () {
	
		switch (GameManger.Instance.GameLevel)
		{
		case 1:
			CarMat.SetTexture("_MainTex",GradeOneText);//车身
			break;
		case 2:
			CarMat.SetTexture("_MainTex",GradeTwoText);//车身
			break;
		case 3:
			CarMat.SetTexture("_MainTex",GradeThreeText);//车身
			break;
		case 4:
			CarMat.SetTexture("_MainTex",GradeFourText);//车身
			break;
		default:
			break;
		}
	}
}
