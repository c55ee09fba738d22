/*
 * Polls for one player action per tick. Once it finds one, it feeds that action to the core engine
 * and finishes, letting chained steps run. Checks go in a fixed order: held arrow keys, the
 * on-screen joystick, a skill placed in the shared wrapper, then the shared manual-complete flag.
 * The first match wins.
 */
using System;
using coregame.engine.input;
using coregame.engine.skill;
using ui.layout.core;
using UnityEngine;
using utils.lang;

namespace coregame.renderer.maneuver.raw {
    public class WaitPlayerInputManeuver : Maneuver {
        private readonly ICoreEngine _coreEngine;
        private readonly Wrapper<SkillState> _skill;
        private readonly Wrapper<bool> _manualComplete;
        
        bool _hasTouch;
        Vector2 _touchOrigin;

        public WaitPlayerInputManeuver(ICoreEngine coreEngine, Wrapper<SkillState> skill, Wrapper<bool> manualComplete) {
            _coreEngine = coreEngine;
            _skill = skill;
            _manualComplete = manualComplete;
        }

        protected override void Init() {
            // Clears any skill set before waiting began, so only a selection made during the wait
            // is used.
            _skill.Value = null;
        }

        protected override bool Execute() {
            // GetKey reports held keys, so holding a direction sends a move on every activation of
            // this step.
            if (Input.GetKey("up")) {
                _coreEngine.FeedPlayerInput(PlayerInput.Up);
                return true;
            }
            if (Input.GetKey("down")) {
                _coreEngine.FeedPlayerInput(PlayerInput.Down);
                return true;
            }
            if (Input.GetKey("left")) {
                _coreEngine.FeedPlayerInput(PlayerInput.Left);
                return true;
            }
            if (Input.GetKey("right")) {
                _coreEngine.FeedPlayerInput(PlayerInput.Right);
                return true;
            }
            // Only exact unit directions match; diagonal or partial vectors feed nothing and fall
            // through.
            if (TestJostick.CurrentDirection != Vector2.zero)
            {
                if (TestJostick.CurrentDirection.Equals(Vector2.down))
                {
                    _coreEngine.FeedPlayerInput(PlayerInput.Down);
                    return true;
                }
                if (TestJostick.CurrentDirection.Equals(Vector2.up))
                {
                    _coreEngine.FeedPlayerInput(PlayerInput.Up);
                    return true;
                }
                if (TestJostick.CurrentDirection.Equals(Vector2.left))
                {
                    _coreEngine.FeedPlayerInput(PlayerInput.Left);
                    return true;
                }
                if (TestJostick.CurrentDirection.Equals(Vector2.right))
                {
                    _coreEngine.FeedPlayerInput(PlayerInput.Right);
                    return true;
                }
            }
            
            if (_skill.Value!=null) {
                // Amount drops by one before dispatch. Kidd, Heal, DetectMines and Napalm map to
                // engine inputs; any other type goes on to the manual-complete check.
                _skill.Value.Amount.Set(_skill.Value.Amount.Get()-1);
                switch (_skill.Value.Type) {
                    case SkillType.Kidd: {
                        _coreEngine.FeedPlayerInput(PlayerInput.Kidd);
                        return true;
                    }
                    case SkillType.Heal: {
                        _coreEngine.FeedPlayerInput(PlayerInput.Health);
                        return true;
                    }
                    case SkillType.DetectMines: {
                        _coreEngine.FeedPlayerInput(PlayerInput.DetectMines);
                        return true;
                    }
                    case SkillType.Napalm: {
                        _coreEngine.FeedPlayerInput(PlayerInput.Napalm);
                        return true;
                    }
                }
            }
            // The flag is only read here, not reset.
            if (_manualComplete.Value) {
                _coreEngine.FeedPlayerInput(PlayerInput.Complete);
                return true;
            }
            // Nothing found: stay active and try again next tick.
            return false;
        }
    }
}
