/*
 * The in-game state. On entry it makes the scene's level current, starts the chunk chains, applies
 * the current level's main visual setting without tweening, and sets 2D gravity. LoadLevel
 * replaces the scene by build index.
 */
using UnityEngine;
using tormenex.StateSystem;
using tormenex.ChunkSystem;
using tormenex.Util;
using Tracer.Essentials;
using tormenex.Essentials;
using UnityEngine.SceneManagement;

namespace Tracer.StateMashineIngame
{
    public class ProtoStateIngame : State<StateMashineIngame>
    {
        public ChunkChainController chunkChainController;
        public TracerLevel inEditorLevelSet;

        public override void StateBegin(State<StateMashineIngame> previousState)
        {
            base.StateBegin(previousState);

            // Runs before Level.CurrentLevel is read two lines below.
            inEditorLevelSet.SetAsCurrentLevel();
            chunkChainController.StartChunkChains();
            Level.CurrentLevel.mainVisualSetting.ApplySetting(true);
            // Physics2D.gravity is global, so this value replaces the project's gravity for every
            // 2D body, not just this level's.
            Physics2D.gravity = new Vector2(0, -9.71f);
        }

        public override void StateUpdate(float deltaTime)
        {

        }

        public override void StateEnd(State<StateMashineIngame> nextState)
        {
            base.StateEnd(nextState);
           
        }

        public void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }
    }
}
