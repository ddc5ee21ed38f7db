/*
 * Single in-game state for Hati. On entry it makes the scene's level the current one, starts the
 * chunk chains and immediately applies the current level's main visual setting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using tormenex.Util;
using tormenex.StateSystem;
using tormenex.ChunkSystem;
using Hati.Essentials;
using InControl;
using Hati.GameMechanics;
using tormenex.Essentials;
using tormenex.Visuals;

namespace Hati.StateMashineIngame
{
    public class ProtoStateIngame : State<StateMashineIngame>
    {
        public ChunkChainController chunkChainController;

        public HatiLevel inEditorLevelSet;

        public override void StateBegin(State<StateMashineIngame> previousState)
        {
            base.StateBegin(previousState);
            // Called before Level.CurrentLevel is read below.
            inEditorLevelSet.SetAsCurrentLevel();
            chunkChainController.StartChunkChains();
            Level.CurrentLevel.mainVisualSetting.ApplySetting(true);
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
            // Loads by build index and replaces the current scene, since single mode is the
            // default.
            SceneManager.LoadScene(index);
        }
    }
}
