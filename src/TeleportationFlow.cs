/*
 * Copies Teleportation.IsComplete into the flow's flag each frame, then disables itself so the
 * polling stops.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

public class TeleportationFlow : Flow
{
	void Update()
	{
		mIsComplete = Teleportation.IsComplete();
		if (mIsComplete)
		{
			enabled = false;
		}
	}
}
