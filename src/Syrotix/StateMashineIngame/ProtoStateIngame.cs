/*
 * Single in-game state for Syrotix. On entry it makes the scene's level current, starts the chunk
 * chains and immediately applies the current level's main visual setting. The same startup,
 * without the visuals, can also be run from the Inspector's context menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using tormenex.StateSystem;
using tormenex.ChunkSystem;
using Syrotix.Essentials;
using tormenex.Essentials;

namespace Syrotix.StateMashineIngame
{
    public class ProtoStateIngame : State<StateMashineIngame>
    {
        public ChunkChainController chunkChainController;

        public SyrotixLevel inEditorLevelSet;

        // -- visual style
        public string startVisualSettingTag = "Main";

        public override void StateBegin(State<StateMashineIngame> previousState)
        {
            base.StateBegin(previousState);
            inEditorLevelSet.SetAsCurrentLevel();
            chunkChainController.StartChunkChains();
            Level.CurrentLevel.mainVisualSetting.ApplySetting(true);
        }

        /// <summary>
        /// Appears in the component's context menu in the editor under StartChunkChain. It runs the
        /// same two startup calls as StateBegin but applies no visual setting.
        /// </summary>
        [ContextMenu("StartChunkChain")]
        protected void StartChunkChain()
        {
            inEditorLevelSet.SetAsCurrentLevel();
            chunkChainController.StartChunkChains();
        }

        public override void StateUpdate(float deltaTime)
        {
        }

        public override void StateEnd(State<StateMashineIngame> nextState)
        {
            base.StateEnd(nextState);
        }

        // -- public level management
        public void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }
    }
}
