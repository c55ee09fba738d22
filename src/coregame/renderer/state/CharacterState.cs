/*
 * Renders a character with its image, armor, health and attack badges bound to observable ints,
 * and at most one status-effect icon. ShowContent builds all of this once. Update reads the
 * current numbers when it is called, applies them only when the returned chain runs, and changes
 * the effect icon only if the effect differs.
 */
using coregame.engine.mapobject;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using ui.q.types;
using ui.x.raw;

namespace coregame.renderer.state {
    public class CharacterState : MapObjectState {
        /// <summary>
        /// These values are passed into AddAttr, so a later Set on them changes the badge text.
        /// </summary>
        readonly ui.x.prop.AVar<int> _armor = new ui.x.prop.AVar<int>(0);
        readonly ui.x.prop.AVar<int> _attack = new ui.x.prop.AVar<int>(0);

        readonly ui.x.prop.AVar<int> _health = new ui.x.prop.AVar<int>(0);

        XObj _boost;
        CharacterEffect _currentEffect;

        public CharacterState(engine.mapobject.MapObject mapObject) : base(mapObject) {
        }

        protected override IChainable ShowContent() {
            var character = (engine.mapobject.impl.Character) MapObject;
            Content = C.ImgTiled(character.AssetKeyCharacter, 0, 0, 600);
            return M.Create(Frame, Content)
                                    .Then(AddAttr("coregame.attribute.armor", Anchor.LeftBottom, character.Armor,
                                         _armor))
                                    .Then(AddAttr("coregame.attribute.health", Anchor.RightBottom, character.Health,
                                         _health))
                                    .Then(AddAttr("coregame.attribute.attack", Anchor.RightTop, character.Damage,
                                         _attack))
                                    .Then(SetEffect(character.Effect));
        }

        public override IChainable Update() {
            var character = (engine.mapobject.impl.Character) MapObject;
            var armor = character.Armor;
            var damage = character.Damage;
            // Values are read here, outside the lambda, so the chain shows the state at the time
            // Update was called even if it runs later.
            var health = character.Health;
            return M.Lambda(() => {
                _armor.Set(armor);
                _attack.Set(damage);
                _health.Set(health);
            }).Then(SetEffect(character.Effect));
        }

        IChainable SetEffect(CharacterEffect effect) {
            var result = M.Empty();
            // An unchanged effect gives an empty chain. Otherwise the old icon is destroyed before
            // any new one is created, in that order within result.
            if (effect != _currentEffect) {
                if (_currentEffect != CharacterEffect.None) {
                    result.Then(M.Destroy(_boost));
                }

                if (effect != CharacterEffect.None) {
                    if (effect == CharacterEffect.Stun) {
                        _boost = C.ImgAnchored("coregame.attribute.stun", Anchor.LeftTop, 800);
                    }

                    if (effect == CharacterEffect.Ignite) {
                        _boost = C.ImgAnchored("coregame.attribute.burn", Anchor.LeftTop, 800);
                    }

                    result.Then(M.Create(Frame, _boost));
                }

                // This is recorded at once, while the destroy and create steps wait for the chain
                // to run, so a second call made before then compares against this new effect.
                _currentEffect = effect;
            }

            return result;
        }
    }
}
