/*
 * Test panel that asks the required IosRecharger component to purchase a fixed product id.
 */
using UnityEngine;

[RequireComponent(typeof(IosRecharger))]
public class UIUnitTestRecharge : UIUnitTestBase
{
    public override void OnGUILayout()
    {
        if (GUILayout.Button("iOS Recharge", GUILayoutDefine.Options))
        {
            Recharge();
        }
    }

    void Recharge()
    {
		GetComponent<IosRecharger>().Purchase("YW001");
    }
}
