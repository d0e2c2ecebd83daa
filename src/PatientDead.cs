/*
 * When this patient's trigger touches an object tagged ground, a tomb is placed just above it and
 * the score drops by 15. The container whose name equals this object's name then spawns a
 * replacement while the done count in the mission text is below its total. The patient and one
 * life icon are destroyed; on the last icon the lost panel is shown, the cannon is disabled, all
 * patients are removed and every container is stopped and darkened. Start caches the UI texts and
 * scene objects the trigger handler uses, and each death adds one to a saved counter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PatientDead : MonoBehaviour
{
	public GameObject tomb;
	
	private GameObject containers;
	private Text mission;
	private int mission_count;
	private Text score;
	private GameObject life;

     // Start is called before the first frame update
     void Start()
     {
	        GameObject canvas = GameObject.FindGameObjectWithTag("canvas");
	        score = canvas.transform.Find("UI").GetComponentInChildren<Text>();
	        mission = canvas.transform.Find("UI2").GetComponentInChildren<Text>();
	        // The total is read once, as the text after the slash; a mission text of "3/10" gives
	        // 10.
	        mission_count = int.Parse(TachChuoi(mission.text,false));
	       
	        containers = GameObject.Find("Containers");
	        life = GameObject.FindGameObjectWithTag("life");
     }
     
     private void OnTriggerEnter2D(Collider2D collision)
     {
          if(collision.tag=="ground")
          {
          //instantiate tomb
	          GameObject createTomb = Instantiate(tomb,new Vector3(transform.position.x,transform.position.y+0.16f,0),Quaternion.identity);
	          // Because world position is kept, the tomb stays where it landed but afterwards
	          // moves with the camera.
	          createTomb.transform.SetParent(Camera.main.transform,true);
             
	          //decrease score
	          DecreaseScore(15);
	          
	          //create another
	          int patientsDone = int.Parse(TachChuoi(mission.text,true));
	          
	          // The done count comes before the slash; another patient is spawned while it is below the total.
	          if (patientsDone < mission_count)
	          {
		          for (int i = 0; i < containers.transform.childCount; i++)
		          {
			          // Only a container child whose name equals this patient's name is asked for
			          // a new patient.
			          if (this.gameObject.name == containers.transform.GetChild(i).name)
			          {
				          containers.transform.GetChild(i).gameObject.GetComponent<PatientCreate>().CreatePatients();
			          }
		          }
	          }
	          
	          //destroy gameobject and life
	          Destroy(this.gameObject);
	          
	          if (life.transform.childCount != 0)
	          {
		          Destroy(life.transform.GetChild(0).gameObject);
	          }
	          // Destroy takes effect at the end of the frame, so this count still includes the
	          // icon just removed; a count of 1 means that icon was the last one.
	          if (life.transform.childCount == 1)
	          {
		          GameObject.Find("Lost").GetComponent<Animator>().SetTrigger("end_panel");
		          if (GameObject.Find("Back_menu"))
		          {
			          GameObject.Find("Back_menu").SetActive(false);
		          }
		          GameObject.Find("Cannon").transform.GetChild(2).GetComponent<Cannon>().enabled = false;

		          foreach (Transform child in GameObject.FindGameObjectWithTag("patients").transform)
		          {
			          Destroy(child.gameObject);
		          }
		          for (int i = 0; i < containers.transform.childCount; i++)
		          {
			          containers.transform.GetChild(i).gameObject.GetComponent<PatientCreate>().CancelCoroutine();
			          containers.transform.GetChild(i).GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = Color.black;
		          }
	          }
	          
	          //personal acvm
	          if (!PlayerPrefs.HasKey("people_die"))
	          {
		          PlayerPrefs.SetInt("people_die",1);
	          }
	          else
	          {
		          int get = PlayerPrefs.GetInt("people_die");
		          PlayerPrefs.SetInt("people_die",get+1);
	          }
          }
     }

     public void DecreaseScore(int point)
     {
	     if (score.text != String.Empty)
	     {
		     // The score never goes below zero: 40 minus 15 gives 25, while 10 minus 15 gives 0;
		     // empty text leaves it unchanged.
		     if (int.Parse(score.text) - point >= 0)
		     {
			     score.text = (int.Parse(score.text) - point).ToString();
		     }
		     else
		     {
			     score.text = "0";
		     }
	     }
     }
     
     public string TachChuoi(string str, bool mode)
     {
	     string st = String.Empty;
	     // True returns the text before the first slash and false returns the text after it, so
	     // "3/10" gives "3" and "10". With no slash, true returns the whole string and false drops
	     // only its first character.
	     if (mode == true)
	     {
		     for (int i = 0; i < str.Length; i++)
		     {
			     if (str[i] == '/')
			     {
				     return st;
			     }
			     st += str[i];
		     }
	     }
	     else
	     {
		     int index = 0;
		     for (int i = 0; i < str.Length; i++)
		     {
			     if (str[i] == '/')
			     {
				     index = i;
				     break;
			     }
		     }

		     for (int i = index + 1; i < str.Length; i++)
		     {
			     st += str[i];
		     }
	     }
	    

	     return st;
     }
}
