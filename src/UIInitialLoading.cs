/*
 * After teleporting, starts the login flow if the tutorial was already read, otherwise shows the
 * tutorial prefab.
 */
using UnityEngine;

[RequireComponent(typeof(UITeleportation))]
public class UIInitialLoading : MonoBehaviour
{
    private void AfterTeleport()
    {
        if (UITeach.IsReaded())
        {
            GameObject login = new GameObject("LoginFlow");
            // Adding UILoginFlow also adds its required web view and receiver components through
            // RequireComponent.
            UILoginFlow nf = login.AddComponent<UILoginFlow>();
        }
        else
        {
            Object.Instantiate(Resources.Load("UITecth"));
        }
    }
}
