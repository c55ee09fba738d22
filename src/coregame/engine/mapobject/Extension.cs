/*
 * Extension methods narrow a list of map objects by exact runtime type and return a new list; Hero
 * uses them to find monsters, towers and NPCs on a tile.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.mapobject.impl;
using utils.lang;

namespace coregame.engine.mapobject {
    public static class Ext {
        public static List<MapObject> FilterTypes<T1>(this List<MapObject> source) {
            // Compares GetType() for equality, so subclasses of T1 do not match:
            // FilterTypes<Enemy> would match neither a Monster nor a Tower.
            return source.Filter(el => el.GetType() == typeof(T1)).ToList();
        }

        public static List<MapObject> FilterTypes<T1, T2>(this List<MapObject> source) {
            return source.Filter(el => el.GetType() == typeof(T1) || el.GetType() == typeof(T2)).ToList();
        }

        public static List<MapObject> FilterNotTypes<T1>(this List<MapObject> source) {
            return source.Filter(el => el.GetType() != typeof(T1)).ToList();
        }
    }
}
