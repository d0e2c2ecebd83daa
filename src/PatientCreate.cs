/*
 * One second after CreatePatients, copies the patient template at this spawner's position, gives
 * the copy the spawner's name and parents it under the object tagged patients. CancelCoroutine
 * stops a pending spawn.
 */
using System.Collections;
using UnityEngine;

public class PatientCreate : MonoBehaviour
{
	public GameObject patient;

	private Coroutine creating;

	public void CreatePatients()
	{
		creating = StartCoroutine(WaitCreate());
	}

	public void CancelCoroutine()
	{
		if (creating != null)
		{
			StopCoroutine(creating);
		}
	}

	IEnumerator WaitCreate()
	{
		yield return new WaitForSeconds(1f);
		GameObject created = Instantiate(patient, transform.position, Quaternion.identity);
		created.name = name;
		created.transform.SetParent(GameObject.FindGameObjectWithTag("patients").transform, true);
	}
}
