/*
 * Show and Hide contract for loading modals, plus their panel.
 */
using UnityEngine;


public abstract class UILoadingModal : MonoBehaviour
{
	abstract public void Show();
	abstract public void Hide();
}

public class UILoadingPanel : MonoBehaviour
{
	
}
