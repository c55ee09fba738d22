/*
 * Describes where an item can be obtained: nowhere, from a list of missions, or from a collection
 * at a required level; the single Nowhere instance is kept in the base class's static field.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using state.items;

namespace state.wheretoget
{
    public class ItemLocation {
        [NotNull] public static ItemLocation Nowhere = new Nowhere();
    }

    public class Nowhere : ItemLocation
    {
        public Nowhere() {}
    }

    public class InMission : ItemLocation
    {
        public readonly List<SMission> Missions;

        public InMission([NotNull] List<SMission> missions)
        {
            Missions = missions;
        }
    }

    public class InCollection : ItemLocation
    {
        public readonly SCollection Collection;
        public readonly int RequiredLevel;

        public InCollection([NotNull] SCollection collection, int requiredLevel)
        {
            Collection = collection;
            RequiredLevel = requiredLevel;
        }
    }
}
