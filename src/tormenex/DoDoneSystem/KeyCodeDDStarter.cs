/*
 * Starts the assigned job on the frame the chosen key goes down, checked every frame in Update.
 */
using UnityEngine;

namespace tormenex.DoDoneSystem
{
    public class KeyCodeDDStarter : DoDoneStarter
    {
        public KeyCode keyCode;

        void Update()
        {
            if (Input.GetKeyDown(this.keyCode))
            {
                StartJob();
            }
        }

        public override void OnReset(bool immediately)
        {
        }
    }

}//end namespace
