/*
 * Drives startup of the main scene. Start fixes portrait orientation, initialises OneSignal,
 * Facebook and AppMetrica, then runs Init as a coroutine. Init runs local pack loading with the
 * preloader, asset indexing, user loading and time sync in parallel, all adding to one progress
 * value, and then OnGuiReady picks the first screen. A level 1 player may be sent down a tutorial
 * path instead of the village. Update ticks Ticker and BaseProp every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using state;
using state.items;
using system;
using system.init;
using system.storage;
using ui.assets;
using ui.layout;
using ui.managers;
using ui.rpc;
using ui.scene.splashLoader;
using ui.x.prop;
using UnityEngine;

namespace ui.scene {
    public sealed class GameScene : MonoBehaviour {
        private IEnumerator Splash(Prop<double> progress) {
            yield return AssetManager.LoadLocalPacks();
            MMain.Preloader(progress);
        }

        private IEnumerator Init(CoroutineHelper helper) {
            var progress = AVar<double>.New(0);
            // Loaders report increments, not totals, and this handler sums them. The indexer slice
            // .9 and the user-init slice .1 add up to 1, and the indexer's own shares add up to
            // its full .9.
            Action<double> progressHandler = d => { progress.Set(progress.Get() + d); };
            yield return helper.Parallel(
                Splash(progress),
                Indexer.ProcessIndexer(
                    new[] {"res", "coregame", "ui", "mission", "village", "ani"},
                    helper,
                    .9,
                    progressHandler
                ),
                Loader.UserInit(helper, .1, progressHandler),
                TimeSync.SyncTime()
            );
            
            Debug.Log("All done");
            OnGuiReady();
        }

        private void OnGuiReady() {
            // On a load error the error window is shown and no screen is opened.
            if (Loader.Error != null) {
                MWindow.RpcError(Loader.Error.Value);
                return;
            }
            var playerLevel = GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get();
            // Only level 1 consults TryTutorial. When it returns false, the village opens as it
            // does for any other level.
            if (playerLevel == 1 && TryTutorial()) return;

            MHeader.Default();
            MFooter.Navigation(NavigationKind.InVillage);
            MMain.Village();
        }

        private bool TryTutorial() {
            // A value of 1 on mission type 7 selects the stage-map branch. In that branch, a value
            // above 0 at type id 29 makes the method return false, so the village opens.
            var stageFTUE = GameState.OfTypeId<SMission>(7).NumValue.Get() == 1;
            if (stageFTUE) {
                var handled = GameState.OfTypeId(29).NumValue.Get() > 0;
                if (handled) return false;

                MMain.StageMap();
                MHeader.Default();
                MFooter.Navigation(NavigationKind.InMap);
                tutor.runner.Scenarios.CompleteMission(7);
                return true;
            }

            // In the remaining case the stored team is emptied before mission 5 starts through
            // RpcLock, and true is returned so the village is not opened.
            LocalStorage.Team.Set(new List<int>());
            RpcLock.StartMission(5);
            return true;
        }
        
        private void Start() {
            // The helper is given this component's StartCoroutine, so the coroutines it starts run
            // on this scene object.
            var helper = new CoroutineHelper(e => StartCoroutine(e));
            Screen.orientation = ScreenOrientation.Portrait;

            OneSignalWrapper.Init();
            Facebook.Unity.FB.Init();
            
            var go = new GameObject("AppMetrica");
            go.AddComponent<AppMetrica>();
            // DontDestroyOnLoad keeps the AppMetrica object across scene loads. Instance is read
            // only after AddComponent.
            DontDestroyOnLoad(go);
            var appMetrica = AppMetrica.Instance;
            appMetrica.SetStatisticsSending(true);
            
            appMetrica.RequestAppMetricaDeviceID((id, err) => {
                Debug.Log("AppMetrica: Id: " + id);
                Debug.Log("AppMetrica: Error: " + err);
            });

            StartCoroutine(Init(helper));
        }

        public void Update() {
            // Ticker subscribers run before BaseProp.Tick in each frame.
            Ticker.SceneTick();
            BaseProp.Tick();
        }
    }
}
