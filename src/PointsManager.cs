/*
 * Awards points for things the player wrecks, found either by a lowercase name or by a Unity tag,
 * and shows the gain in an animated text that clears itself. Start picks one of three point tables
 * by UserPrefs.currentLevel, and both lookup arrays index that same table, so Start must run
 * before any scoring call. Every award adds to the shared Variables.points. When a hit crosses the
 * level target from Constants.LevelTargetPoints, the shown gain may be cut to what was still
 * needed. 1.7 seconds later DisableText clears the text and asks the HUD to refresh its prey
 * count.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PointsManager : MonoBehaviour {

    /// <summary>
    /// Entry i pairs with PointsArray[i]; these 16 names reach only the first 16 of the 19 values,
    /// and "building" (index 12) and "Building" (index 15) get separate values.
    /// </summary>
    string[] targetNames = { "human", "tree", "bench", "light", "trashCan", "mailBox", "phoneBooth", "hydrant", "fences", "tank", "TrafficCar", "bush", "building", "superVillian","train","Building" };
	/// <summary>
	/// The 19 tags line up one to one with the 19 point values; "Building" appears at 12 and 15,
	/// and the loop stops at the first match, so tag lookups use index 12.
	/// </summary>
	string[] targetTags = {"Enemy","Tree","Bench","Lights","TrashCan","MailBox","PhoneBooth","Hydrant","Fences","Tanks","TrafficCar","Bush","Building","SuperVillian","Train","Building","TrafficLights", "Robot", "Prey"};
	private int[] PointsArray;
    public Text points_text;

	private int LastPoints;

	public void Awake() 
	{
		Variables.points = 0;
	}

	// Use this for initialization
	void Start () 
	{
		// Level 5 or below uses the first table, 6 to 22 the second, and anything above 22 the
		// third.
		if(UserPrefs.currentLevel <= 5)
		{
			PointsArray = new int[] {8, 2,2,2,2,2,2,2,1,6,10, 1, 10, 10,15, 10,2,15,20};
		}
		else if((UserPrefs.currentLevel > 5)&&(UserPrefs.currentLevel <= 22))
		{
			PointsArray = new int[] {10, 5, 4, 5, 6, 5, 7, 5, 3, 15, 15, 3, 12, 20, 15, 15,3,20,30};
		}
		else
		{
			PointsArray = new int[] {30, 10, 6, 7, 6, 7, 7, 9, 4, 40, 25, 3, 22, 80, 60, 20,4,50,70};
		}
	}

	public void updateScore(string name) 
	{	
		for(int i=0; i < targetNames.Length; i++)
		{
			if (targetNames[i].Equals(name)) 
			{
				LastPoints = Variables.points;
				Variables.points += PointsArray[i];
				points_text.GetComponent<Animator>().SetTrigger("Play");
				if(Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel])
				{
					// If the target was already reached before this hit, the full value shows;
					// otherwise only the remainder shows, e.g. target 100, last 95 and award 10
					// show "+5".
					if((Constants.LevelTargetPoints[UserPrefs.currentLevel] - LastPoints)<=0)
					{
						points_text.text = "+" + PointsArray[i];
					}
					else
					{
						points_text.text = "+" + (Constants.LevelTargetPoints[UserPrefs.currentLevel]-LastPoints);
					}
                }
                else
				{
                    points_text.text = "+" + PointsArray[i] + string.Empty;
				}
				// Each hit schedules its own clear; earlier pending calls are not cancelled.
				Invoke("DisableText",1.7f);
				break;
			}
		}
	}
    void DisableText()
    {
        points_text.text = string.Empty;
		SingletonForScripts<References>.Instance._eventHandlerHUD.setPreyCount();
    } 
	public void updateScoreTagBased(string tag) 
	{	
		for(int i=0; i < targetTags.Length; i++)
		{
			if (targetTags[i].Equals(tag)) 
			{
				LastPoints = Variables.points;
				Variables.points += PointsArray[i];
				points_text.GetComponent<Animator>().SetTrigger("Play");
				// The remainder is shown only on the hit that crosses the target; hits before or
				// after it show the full value.
				if(Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel] && LastPoints < Constants.LevelTargetPoints[UserPrefs.currentLevel])
				{
					points_text.text = "+" + (Constants.LevelTargetPoints[UserPrefs.currentLevel] - LastPoints);
				}
				else
				{
					points_text.text = "+" + PointsArray[i] + string.Empty;
				}
                Invoke("DisableText", 1.7f);
                break;
			}
		}
	}

	/// <summary>
	/// Looks up a value without awarding it; an unknown name returns 0.
	/// </summary>
	public int GetScoreNameBased(string name) 
	{	
		for(int i=0; i < targetNames.Length; i++)
		{
			if (targetNames[i].Equals(name)) 
			{
				return PointsArray[i];
			}
		}
		return 0;
	}
	public int GetScoreTagBased(string tag) 
	{	
		for(int i=0; i < targetTags.Length; i++)
		{
			if (targetTags[i].Equals(tag)) 
			{
				return PointsArray[i];
			}
		}
		return 0;
	}
	/// <summary>
	/// Awards any amount directly, with the same crossing display as updateScoreTagBased.
	/// </summary>
	public void UpdateScore(int score) 
	{	
			LastPoints = Variables.points;
			Variables.points += score;
			points_text.GetComponent<Animator>().SetTrigger("Play");
			if(Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel] && LastPoints < Constants.LevelTargetPoints[UserPrefs.currentLevel])
			{
				points_text.text = "+" + (Constants.LevelTargetPoints[UserPrefs.currentLevel] - LastPoints);
			}
			else
			{
				points_text.text = "+" + score + string.Empty;
			}
			Invoke("DisableText",1.7f);
	}
}
