/*
 * In the editor's scene view, marks this object's position with a yellow sphere of the given
 * radius.
 */
using UnityEngine;

public class CreateGizmos : MonoBehaviour 
{
    public float radius;

	void OnDrawGizmos () 
    {
        Gizmos.color = Color.yellow; //设置颜色
        Gizmos.DrawSphere(transform.position, radius); //绘制球体（范围）
	}
}
