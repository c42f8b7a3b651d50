/*
 * A component that writes any receipt passed to OnSuccess to the Unity log.
 */
using UnityEngine;

public class IosRecharger
	: MonoBehaviour
{
	public void Purchase(string productId)
	{

	}

	void OnSuccess(string receipt) 
	{
		Debug.Log(receipt);
	}
}
