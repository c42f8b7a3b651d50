/*
 * The parental gate of the ChildLock/ChildLock prefab: asks a product of two numbers from 2 to 9 that the
 * parent types on its digit buttons. The right answer sends FunctionName to GameObjectSendName and
 * closes the gate; a wrong one clears the answer and asks anew. Closing raises OnClose.
 */
using System;
using UnityEngine;

public class ChildLockControl : MonoBehaviour
{
    public GameObject GameObjectSendName;
    public string FunctionName;
    public event Action OnClose;

    public UILabel Question;
    public UILabel Answer;
    private int mAnswer;

    void Start()
    {
        Ask();
    }

    private void Ask()
    {
        int a = UnityEngine.Random.Range(2, 10);
        int b = UnityEngine.Random.Range(2, 10);
        mAnswer = a * b;
        Question.text = string.Format("{0} × {1} = ?", a, b);
        Answer.text = string.Empty;
    }

    void OnDigitClick(GameObject button)
    {
        Answer.text += button.GetComponentInChildren<UILabel>().text;
        if (Answer.text.Length < mAnswer.ToString().Length)
        {
            return;
        }
        if (Answer.text != mAnswer.ToString())
        {
            Ask();
            return;
        }
        if (GameObjectSendName != null)
        {
            GameObjectSendName.SendMessage(FunctionName);
        }
        CloseBoard();
    }

    public void CloseBoard()
    {
        if (OnClose != null)
        {
            OnClose();
        }
        Destroy(gameObject);
    }
}
