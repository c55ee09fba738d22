/*
 * Defines the state every mission reads from JSON, plus a factory that picks the concrete mission
 * class from the config's type name. Subclasses fill Required, and their Offer methods advance
 * Progress from its starting zero.
 */
using System;
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public abstract class MissionEntry
    {
        public readonly int Id;
        public readonly bool Main;
        public readonly string AssetKey;
        public readonly string BannerAssetKey;

        public int Progress;
        public int Required;

        public abstract bool IsComplete();
        public abstract MissionType GetMissionType();

        protected MissionEntry(JSONNode config)
        {
            Id = config["id"].AsInt;
            Main = config["isMain"].AsBool;
            AssetKey = config["assetKey"].Value;
            BannerAssetKey = config["bannerAssetKey"].Value;
        }
    }

    public static class MissionEntryFactory
    {
        public static MissionEntry FromJson(JSONNode config)
        {
            // Parsing ignores case, so "kill" and "KILL" both map to Kill; an unknown name makes
            // Enum.Parse throw before the switch is reached.
            MissionType type = (MissionType) Enum.Parse(typeof(MissionType), config["type"].Value, true);
            switch (type)
            {
                case MissionType.Take: return new TakeMission(config);
                case MissionType.Kill: return new KillMission(config);
                default: throw new ArgumentOutOfRangeException();
            }
        }
    }
}
