/*
 * Gathers this object's children and shuffles them with random swaps. Then, one second apart, it
 * asks each child in the shuffled order to create patients through its PatientCreate component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Patients : MonoBehaviour
{
	private List<Transform> list = new List<Transform>();
    private void Start()
    {
	    int count = transform.childCount;
	    for (int i = 0; i < count; i++)
	    {
		    list.Add(transform.GetChild(i));
	    }
	    
	    for (int i = 0; i < count; i++)
	    {
		    Transform tmp = list[i];
		    // Each position swaps with a random index across the whole list, so one child can move
		    // several times.
		    int randomIndex = UnityEngine.Random.Range(0,list.Count);
		    list[i] = list[randomIndex];
		    list[randomIndex] = tmp;
	    }
	    StartCoroutine(WaitCreate(count));
    }

    IEnumerator WaitCreate(int count)
    {
	    for (int i = 0; i < count; i++)
	    {
		    yield return new WaitForSeconds(1f);
		    if (list[i].gameObject != null)
		    {
			    list[i].gameObject.GetComponent<PatientCreate>().CreatePatients();
		    }
	    }
    }
}
