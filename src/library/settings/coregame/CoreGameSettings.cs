/*
 * Reads two string settings, heroFrame and heroCharacter, and hands the "inBattleCost" node to
 * InBattleCost, which builds its x1 and x10 cost lists.
 */
using JetBrains.Annotations;
using library.settings.coregame.inBattleCost;
using utils.SimpleJSON;

namespace library.settings.coregame {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class CoreGameSettings {
        public readonly string HeroFrame;
        public readonly string HeroCharacter;
        public readonly InBattleCost InBattleCost;
        
        public CoreGameSettings(JSONNode config) {
            HeroFrame = config["heroFrame"].Value;
            HeroCharacter = config["heroCharacter"].Value;
            InBattleCost = new InBattleCost(config["inBattleCost"]);
        }
    }
}
