/*
 * Reads a field by name through reflection and returns its boxed value, searching public and
 * non-public, instance and static fields.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

namespace ui.q.gui {
    public static class Reflector {
        public static object GetInstanceField(Type type, object instance, string fieldName)
        {
            BindingFlags bindFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public
                                                           | BindingFlags.Static;
            // With these flags, non-public fields are found only when declared on the given type
            // itself, not on its base types.
            FieldInfo field = type.GetField(fieldName, bindFlags);
            // For a static field the instance argument is ignored.
            return field.GetValue(instance);
        }
    }
}
