/*
 * Contract for resettable listeners returning a binding source for a device.
 */
using UnityEngine;


namespace InControl
{
	public interface BindingSourceListener
	{
		void Reset();
		BindingSource Listen( BindingListenOptions listenOptions, InputDevice device );
	}
}
