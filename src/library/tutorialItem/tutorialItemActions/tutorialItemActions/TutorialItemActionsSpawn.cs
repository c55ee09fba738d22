/*
 * A spawn action carrying an asset key, an id, an x and y position, a radius, and three integer
 * stats: damage, armor and health. Each integer is read with AsInt from the key of the same name
 * in lower camel case, and the string comes from "assetKey". No value is range-checked here.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsSpawn : TutorialItemActions {
        public readonly string AssetKey;
        public readonly int Id;
        public readonly int X;
        public readonly int Y;
        public readonly int Radius;
        
        public readonly int Damage;
        public readonly int Armor;
        public readonly int Health;
        
        public TutorialItemActionsSpawn(JSONNode config) : base(config) {
            AssetKey = config["assetKey"].Value;
            Id = config["id"].AsInt;
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            Radius = config["radius"].AsInt;
            Damage = config["damage"].AsInt;
            Armor = config["armor"].AsInt;
            Health = config["health"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Spawn;
        }
    }
}
