/*
 * Runs the player's jump over infected followers. An accepted request swaps layers between this
 * object and ZombiePlayer, plays the jump animation and tells the zombies in the player's ZombiePt
 * slots to jump in turn. While the jump lasts, ZombiePlayer's collider is enabled and this object
 * sits on DefaultLayer. CheckIsJump reports that collider, and DidPlayerJump ignores requests
 * while the layer is DefaultLayer. A follow-up coroutine puts the layers and collider back, the
 * same state Reset sets directly.
 */
using System.Collections;
using UnityEngine;

    public class ZombieJump : MonoBehaviour
    {
        public ThirdPersonController Thpctr;
        public GameObject ZombiePlayer;

        /// <summary>
        /// Assigned in Start, so it is only usable after this component's Start has run, and a
        /// later instance replaces it.
        /// </summary>
        public static ZombieJump Instance;

        private void Start()
        {
            Instance = this;
        }

        /// <summary>
        ///     Check playerJump，
        /// </summary>
        public bool CheckIsJump()
        {
            // True from the moment a jump is accepted until the follow-up coroutine or Reset
            // disables the collider again.
            return ZombiePlayer.collider.enabled;
        }

        public void Reset()
        {
            gameObject.layer = GameLayer.PlayerLayer;
            ZombiePlayer.layer = GameLayer.DefaultLayer;
            ZombiePlayer.collider.enabled = false;
        }

        public void DidPlayerJump()
        {
            // DefaultLayer here means a jump is still running, so the request is dropped without
            // being counted.
            if (gameObject.layer == GameLayer.DefaultLayer)
                return;
            // Counted before CheckCanJump, so refused attempts are counted too.
            PlayerDataMgr.SingleJumpCnt++;
            if (CheckCanJump())
            {
                SoundManager.Instance.PlayOneShot(EffectMusicType.Jump, 0);
                Debug.LogError("can Jump--------------------");
                gameObject.layer = GameLayer.DefaultLayer;
                ZombiePlayer.layer = GameLayer.PlayerLayer;
                ZombiePlayer.collider.enabled = true;

                StartCoroutine("PlayerJump");
                // ZombieClose equal to 1 picks the batched follow-up, and any other value picks
                // the one-by-one version.
                if (TouchScreen.ZombieClose == 1)
                {
                    StartCoroutine("FallowJump");
                }
                else
                {
                    StartCoroutine("FallowJump2");
                }
            }
        }

        private bool CheckCanJump()
        {
            // The skill check comes first, so the notice appears whenever a listed skill is
            // running, even outside GameRunning. A non-running state alone refuses silently.
            var Can = true;
            if (AIMgr.Instance.UnderRunAI.enabled || AIMgr.Instance.FastFowardAI.enabled ||
                AIMgr.Instance.FastRun.enabled || AIMgr.Instance.FastWingAI.enabled ||
                AIMgr.Instance.DeathRunAI.enabled
                || AIMgr.Instance.MultiBodyAI.enabled || AIMgr.Instance.FastRollAI.enabled ||
                AIMgr.Instance.PoliceEnergeAI.enabled ||
                AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled ||
                AIMgr.Instance.QingEnergeAI.enabled || AIMgr.Instance.GuiEnergeAI.enabled)
            {
                Can = false;
                NtfMgr.Instance.ShowNtf("技能期不能跳跃！", NtfSize.mid, 2, NtfLabelColorType.Yellow);
                return Can;
            }

            if (GameManger._CurrentGameState != GameState.GameRunning)
            {
                Can = false;
                return Can;
            }

            return Can;
        }

        #region Play Jump Animation

        private IEnumerator FallowJump2()
        {
            // Each occupied slot from 0 to 19 jumps separately, 0.025 s apart, and only a slot's
            // first child is messaged. With all 20 slots occupied, the layers return after 0.1 +
            // 0.5 + 0.5 = 1.1 s. ZombiePt needs at least 20 entries.
            yield return new WaitForSeconds(0.1f);
            for (var i = 0; i < 20; i++)
                if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                {
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).SendMessage("DidZJump",
                        SendMessageOptions.DontRequireReceiver);
                    yield return new WaitForSeconds(0.025f);
                }

            yield return new WaitForSeconds(0.5f);
            gameObject.layer = GameLayer.PlayerLayer;
            ZombiePlayer.layer = GameLayer.DefaultLayer;
            ZombiePlayer.collider.enabled = false;
        }

        private IEnumerator PlayerJump()
        {
            // The jump plays at once and stops other clips, and Run2 is queued to start when it
            // completes, so running resumes by itself.
            PlayerManager.Instance.CurrentPlayerinfo.anim.PlayQueued("JumpForInfect", QueueMode.PlayNow,
                PlayMode.StopAll);
            PlayerManager.Instance.CurrentPlayerinfo.anim["JumpForInfect"].speed = 1f;
            PlayerManager.Instance.CurrentPlayerinfo.anim.PlayQueued("Run2", QueueMode.CompleteOthers,
                PlayMode.StopAll);
            yield return 1;
        }

        private IEnumerator FallowJump()
        {
            // Slots go in three batches, 0–5, 6–11 and 12–19, 0.1 s apart. Layers and collider are
            // restored 0.8 s after the start, however many slots are occupied.
            yield return new WaitForSeconds(0.1f);
            for (var i = 0; i <= 5; i++)
                if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                {
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).SendMessage("DidZJump",
                        SendMessageOptions.DontRequireReceiver);
                }

            yield return new WaitForSeconds(0.1f);
            for (var i = 6; i <= 11; i++)
                if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                {
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).SendMessage("DidZJump",
                        SendMessageOptions.DontRequireReceiver);
                }

            yield return new WaitForSeconds(0.1f);
            for (var i = 12; i <= 19; i++)
                if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                {
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).SendMessage("DidZJump",
                        SendMessageOptions.DontRequireReceiver);
                }

            yield return new WaitForSeconds(0.5f);
            gameObject.layer = GameLayer.PlayerLayer;
            ZombiePlayer.layer = GameLayer.DefaultLayer;
            ZombiePlayer.collider.enabled = false;
        }

        #endregion
    }
