/*
 * Shows a loading screen that pulses its child blocks one after another, and loads the MainMenu
 * scene five seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

int blockNum;
			
	// Use this for initialization
	void Start () {



			animateLoadingBlocks();

			StartCoroutine("animateLoadingBlocks");

			StartCoroutine("replaceScene");
	}

IEnumerator replaceScene()
{
	yield return new WaitForSeconds(5) ;
	print("Replace Scene");
	Application.LoadLevel("MainMenu");
}

IEnumerator animateLoadingBlocks(){

	float time = 1f;
	Transform block = transform.GetChild(blockNum);
	Hashtable ht = new Hashtable();
	ht.Add("x",1.4);
	ht.Add("y",1.4);
	ht.Add("time",time);
	ht.Add("easetype",iTween.EaseType.easeInBack);

	iTween.ScaleTo(block.gameObject,ht);
	iTween.ScaleTo(block.gameObject,iTween.Hash("x",1,"y",1,
				"time",time,"delay",time/2,"easetype",iTween.EaseType.easeInBack));




	print ("Block Num = " + blockNum);

	// Cycles blockNum through 0, 1 and 2, so the object needs at least three children.
	if(blockNum == 2){
		blockNum=0;
	}else{
		blockNum ++;
	}
	iTween.ScaleTo(block.gameObject,iTween.Hash("x",1,"y",1,
				"time",time,"delay",time/2,"easetype",iTween.EaseType.easeInBack));
	yield return new WaitForSeconds(time/2);
	// Restarts itself by name after half a second, so a new pulse begins every 0.5 seconds until
	// the scene is replaced.
	StartCoroutine("animateLoadingBlocks");

}




}
