using System;
using System.Collections.Generic;
using coregame.engine;
using coregame.engine.effect;
using coregame.engine.ctx;
using coregame.engine.mapobject;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.raw;
using coregame.renderer.maneuver.storage;
using coregame.renderer.state;
using state;
using tutor.runner;
using ui.layout;
using ui.layout.core;
using ui.managers;
using ui.q.types;
using ui.rpc;
using ui.scene;
using ui.x.raw;
using UnityEngine.Events;
using utils.lang;
using static coregame.renderer.maneuver.M;
using Debug = UnityEngine.Debug;
using N = ui.x.support.U;
using Object = UnityEngine.Object;

namespace coregame.renderer {
    /// <summary>
    /// Draws the mission through chainable maneuvers. Nothing moves until GetInitialChainable has
    /// hooked the maneuver storage into the ticker.
    /// </summary>
    public class UiRenderer : IRenderer {
        readonly int _attemptId;

        readonly int _missionId;

        readonly ManeuverStorage _maneuverStorage = new ManeuverStorage();

        readonly Dictionary<int, MapObjectState> _mapObjects = new Dictionary<int, MapObjectState>();

        readonly Wrapper<bool> _manualComplete = new Wrapper<bool>();
        readonly XObj _pane;
        readonly Wrapper<SkillState> _lastUsedSkill = new Wrapper<SkillState>();
        
        UiField _field;

        XObj _hand;
        List<XObj> _targetMarkers = new List<XObj>();

        bool _completeButton;

        XObj _root;
        XObj _zoomPane;

        RewardsManager _rewardsManager;
        
        Action _tickHandler;
        ZoomManeuver _zoomer;
        
        FieldController _fieldController;

        public UiRenderer(int attemptId, int missionId) {
            _attemptId = attemptId;
            _missionId = missionId;
            // _pane fills the parent, _zoomPane wraps _root, and _root holds the field and all map
            // objects. Dialogs and buttons go on _pane, outside _zoomPane.
            _pane = ui.x.X.Div(N.Parent, N.Parent, null, 0, 0, 0, 0, ui.q.types.Anchor.Middle)[new XObj[] {
                _zoomPane = ui.x.X.Div(null, null, null, 0, 0, 0, 0, ui.q.types.Anchor.Middle)[new XObj[] {
                    _root = ui.x.X.DivFixed(null, null, null, ui.q.types.Anchor.Middle, 0, 0, 0, 0, 0, 0, 1,
                        1, " root")
                }]
            }];
        }

        public XObj Pane => _pane;

        public void UseSkillClick(SkillState skill) {
            // Stored here and read by the wait for player input.
            _lastUsedSkill.Value = skill; 
        }

        /// <summary>
        /// Must run before any other chainable starts, since it registers the tick handler that
        /// drives every maneuver.
        /// </summary>
        public IChainable GetInitialChainable() {
            var waitCompleteObject = new WaitCompletedManeuver();
            _maneuverStorage.AddSpecial(waitCompleteObject);
            // The delegate is kept so CompleteMission and EffectEndMission can unsubscribe the
            // same instance.
            _tickHandler = () => _maneuverStorage.Tick(UnityEngine.Time.time);
            Ticker.OnTick += _tickHandler;
            return waitCompleteObject;
        }

        public void InitContext(Context ctx) {
            _field = new UiField(ctx.Width, ctx.Height, ctx.Map, _root);
            _rewardsManager = new RewardsManager(_root);
        }

        /// <summary>
        /// Stops ticking, removes rewards and reports the result. The endless wait keeps anything
        /// chained after it from running.
        /// </summary>
        public IChainable CompleteMission(bool success, List<string> moves) {
            return M.Lambda(() => {
                Ticker.OnTick -= _tickHandler;
                TestJostick.Stop();
                _rewardsManager.DestroyAll();
                RpcLock.CompleteMission(_missionId, _attemptId, moves);
            }).Then(M.Wait(double.MaxValue));
        }

        public IChainable SpawnField(Tile center, List<Skill> skills, int width, int height) {
            // The border is 12 px wider than the field on each side. It starts half a tile up and
            // left because tiles are drawn centred on their coordinates.
            _root.Add(ui.x.X.ImgSlicedFixed("coregame.border", true, width * Conf.TileSize + 24, height * Conf.TileSize + 24, 0, 0, 0, 0,
                    Anchor.LeftTop, -Conf.TileSize / 2d - 12, -Conf.TileSize / 2d - 12, 1201));
            _fieldController = new FieldController(_root, _zoomPane, width, height);
            _zoomer = M.Zoom(_fieldController);
            var zoom = ui.x.X.BtnFixed("coregame.zoom", () => {
                _zoomer.ToggleZoom();
            }, null, null, null, null, Anchor.RightBottom, 64, 140, 100010);
            // Centres the view on the given tile before the field appears.
            _fieldController.SetCenter(center.X * Conf.TileSize, center.Y * Conf.TileSize);
            return _field.SpawnField().Fork(M.Create(_pane, zoom).Then(_zoomer));
        }

        public IChainable RemoveFog(Tile tile) {
            return _field.RemoveFog(tile.X, tile.Y);
        }

        /// <summary>
        /// Showing an id that is already shown returns an empty chain.
        /// </summary>
        public IChainable ShowMapObject(MapObject mapObject) {
            var state = _mapObjects.GetOrNull(mapObject.Id);
            if (state != null) {
                return M.Empty();
            }
            
            _mapObjects[mapObject.Id] = state = MapObjectState.Of(mapObject);
            
            return state.Show(_root, mapObject.Location);
        }

        /// <summary>
        /// Hiding drops the state, so a later ShowMapObject builds it anew.
        /// </summary>
        public IChainable HideMapObject(MapObject mapObject) {
            var state = _mapObjects.GetOrNull(mapObject.Id);
            if (state == null) {
                return M.Empty();
            }
            _mapObjects.Remove(mapObject.Id);
            return state.Hide();
        }

        /// <summary>
        /// Unknown ids are skipped.
        /// </summary>
        public IChainable UpdateMapObject(MapObject mapObject) {
            var state = _mapObjects.GetOrNull(mapObject.Id);
            if (state == null) {
                return M.Empty();
            }
            return state.Update();
        }
        
        public IChainable ShowReward(int typeId, engine.tile.Tile location) {
            return _rewardsManager.ShowMonsterReward(typeId, location);
        }

        public IChainable WaitPlayerInput(ICoreEngine engine) {
            return M.WaitInput(engine, _lastUsedSkill, _manualComplete);
        }

        public IChainable Zoom(bool @default) {
            return M.Lambda(() => {
                if (@default) {
                    _zoomer.ZoomToNormal();
                }
                else {
                    _zoomer.ZoomOut();
                }
            });
        }

        public IChainable InvalidHeroMove(Character hero, int x, int y) {
            // The hero must have been shown first, or the indexer throws.
            var heroFrame = _mapObjects[hero.Id].GetRoot();
            return M.MoveToTile(heroFrame, x, y, Conf.Duration.HeroMove, Easing.InvalidMove);
        }
        
        public IChainable HeroMove(Character hero, Tile destination) {
            var heroFrame = _mapObjects[hero.Id].GetRoot();
            // Hero and camera move over the same duration, and the chain goes on only once both
            // finish.
            return M.Empty().WhenAll(new []{ M.MoveToTile(heroFrame, destination.X, destination.Y, Conf.Duration.HeroMove)
                , M.MoveCenter(_fieldController, destination.X * Conf.TileSize, destination.Y * Conf.TileSize, Conf.Duration.HeroMove) });
        }

        public IChainable CameraMove(int targetX, int targetY) {
            return M.MoveCenter(_fieldController, targetX * Conf.TileSize, targetY * Conf.TileSize, 1.0);
        }

        public IChainable EnemyMove(Character enemy, Tile destination) {
            // Unlike the hero moves, an enemy that was never shown is logged and skipped.
            if (!_mapObjects.ContainsKey(enemy.Id)) {
                UnityEngine.Debug.Log($"Id {enemy.Id} not found");
                return M.Empty();
            }
            var root = _mapObjects[enemy.Id].GetRoot();
            return M.MoveToTile(root, destination.X, destination.Y, Conf.Duration.EnemyMove);
        }

        public IChainable SkipFrames(int count) {
            return M.SkipFrames(count);
        }

        public IChainable Attack(Tile from, Tile to, Damage damage, bool ranged) {
            var fps = Conf.DefaultFps;
            if (ranged) {
                var bullet = C.Ani("ani.bulletfly", fps, from.X, from.Y);
                // Angle in degrees from atan2 of the tile delta, with y growing downward.
                bullet.Angle.Set(Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI);
                var hit = C.Ani("ani.hitbullet", fps, to.X, to.Y);
                // The hit animation and damage text start when the bullet reaches the target tile.
                return M.Create(_root, bullet)
                        .Fork(M.MoveToTile(bullet, to.X, to.Y, Conf.Duration.Attack)
                            .Fork(M.Create(_root, hit))
                            .Fork(DamageText.Damage(_root, damage, to))
                        );
            }
            else {
                // The slash sits halfway between attacker and target.
                var hit = C.Ani("ani.slash", fps, (from.X + to.X) / 2d, (from.Y + to.Y) / 2d);
                hit.Angle.Set(Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI - 45);
                // The damage text is forked, so only the 0.2 s wait delays what follows.
                return M.Create(_root, hit)
                    .Fork(DamageText.Damage(_root, damage, to))
                    .Then(M.Wait(0.2));
            }
        }

        public IChainable ShowTrap(Tile tile) {
            var trap = C.ImgTiled("coregame.tile.mine", tile.X, tile.Y, 1400);
            return M.Create(_root, trap)
                    .Then(M.ZoomTrap(trap))
                    .Then(M.Destroy(trap));
        }

        public IChainable ShowDialog(string text) {
            // The text is passed on as a localization key, with a fixed portrait on the left.
            return ShowStoryDialog(text, "coregame.enemy.guy", true);
        }

        public IChainable ShowStoryDialog(string textKey, string npcAssetKey, bool left) {
            return M.ShowStoryDialog(_pane, textKey, npcAssetKey, left);
        }

        /// <summary>
        /// Effect types not handled below return an empty chain.
        /// </summary>
        public IChainable ShowEffect(UiEffect effect, Tile where) {
            if (effect is SimpleEffect simpleEffect) {
                var type = simpleEffect.type;
                if (type == engine.effect.EffectType.Heal) {
                    return M.Create(_root, C.Ani("ani.heal", Conf.HealFps, where.X, where.Y));
                }

                if (type == engine.effect.EffectType.Explosion) {
                    return M.Create(_root, C.Ani("ani.blast", Conf.BlastFps, where.X, where.Y))
                        .Then(M.Wait(0.22));
                }
            }
            else if (effect is AniEffect aniEffect) {
                return M.Create(_root, C.Ani(aniEffect.AssetKey, Conf.DefaultFps, where.X, where.Y));
            }
            else if (effect is HealTextEffect healTextEffect) {
                return DamageText.Heal(_root, healTextEffect.Value, where);
            }
            else if (effect is TutorHandEffect) {
                var show = (effect as TutorHandEffect).Show;
                // Only one hand exists at a time. A repeated show or hide returns an empty chain.
                if (show && _hand == null) {
                    _hand = C.ImgTiled("ui.hand", where.X, where.Y, 1600);
                    return M.Create(_root, _hand);
                }

                if (!show && _hand != null) {
                    var hand = _hand;
                    _hand = null;
                    return M.Destroy(hand);
                }
            }
            else if (effect is HandSwipe) {
                var swipe = C.ImgAnchored("ui.tutor.hand", Anchor.Middle, 1600);
                // Three sweeps of 1.3 s from -300 to 150 px, snapping back with a zero-length
                // move, 3.9 s in total.
                var startX = -300;
                var endX = 150;
                swipe.X.Set(startX);
                return M.Create(_pane, swipe)
                    .Fork(M.Move(swipe, endX, 0, 1.3)
                        .Then(M.Move(swipe, startX, 0, 0))
                        .Then(M.Move(swipe, endX, 0, 1.3))
                        .Then(M.Move(swipe, startX, 0, 0))
                        .Then(M.Move(swipe, endX, 0, 1.3))
                        .Then(M.Destroy(swipe)));
            }
            else if (effect is CompleteArrow) {
                var xObj = ui.x.X.ImgFixed("ui.tutor.arrow", null, null, null, 0, 0, 0, 0, Anchor.RightTop,
                                    ui.q.types.Anchor.Middle, 160, 150, 1, 1, 270, 1600);
                return M.Create(_pane, xObj);
            } else if (effect is ShowNapalm) {
                var obj = C.ImgTiled("coregame.target", where.X, where.Y, 1600);
                // Kept so HideNapalm can destroy every marker.
                _targetMarkers.Add(obj);
                return M.Create(_root, obj);
            }
            else if (effect is HideNapalm) {
                // Does not use where, which the napalm skill passes as null.
                var chainable = M.Empty();
                foreach (var obj in _targetMarkers) {
                    chainable.Fork(M.Destroy(obj));
                }

                _targetMarkers.Clear();
                return chainable;
            }
            else if (effect is EffectEndMission) {
                // Unsubscribes the tick handler so no further maneuvers run, then returns to the
                // village screen.
                return M.Lambda(() => {
                    Ticker.OnTick -= _tickHandler;
                    TestJostick.Stop();
                    MWindow.PopAll();
                    MMain.Village();
                    MHeader.Default();
                    MFooter.Navigation(NavigationKind.InVillage);
                    Scenarios.CompleteMission(_missionId);
                });
            }


            return M.Empty();
        }

        public IChainable Wait(double duration) {
            return M.Wait(duration);
        }

        public IChainable Empty() {
            return M.Empty();
        }

        public void Log(string value) {
            Debug.Log(value);
        }

        public void Stat(string value) {
            
        }

        public void Stat() {
            
        }
        
        public void AllowComplete() {
            // The button is added only once, however often this is called. Clicking it sets the
            // flag read by the wait for player input.
            if (!_completeButton) {
                _completeButton = true;
                var xObj = ui.x.X.BtnFixed("ui.nav.map", () => {
                    _manualComplete.Value = true;
                }, null, null, null, null, Anchor.RightTop, 20, 150, 1600);
                _pane.Add(xObj);
            }
        }
    }
}
