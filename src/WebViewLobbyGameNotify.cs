/*
 * Marks the web view's object as one whose page may send OnReceiveLobbyGameNotify (the page starts a
 * game); the object's own scripts take that message.
 */
using UnityEngine;

public class WebViewLobbyGameNotify : MonoBehaviour
{
}
