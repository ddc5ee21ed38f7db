/*
 * Contract reading both a float value and a boolean state from a device.
 */
using UnityEngine;


namespace InControl
{
	public interface InputControlSource
	{
		float GetValue( InputDevice inputDevice );
		bool GetState( InputDevice inputDevice );
	}
}
