/*
 * Copies SkillManager's skill point count into the text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPointsAvable : MonoBehaviour 
{
	public Text avablePoints;

	void Start()
	{
		
	}
		
	void Update()
	{
		avablePoints.text = SkillManager.instance.skillPoints.ToString ();
	}
}
