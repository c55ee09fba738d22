/*
 * Holds the name rules as read: a string of allowed characters and integer minimum and maximum
 * lengths. The checking itself is not done here.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.settings.nameValidate {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class NameValidate {
        public readonly string AllowedCharacters;
        public readonly int MinLength;
        public readonly int MaxLength;
        
        public NameValidate(JSONNode config) {
            AllowedCharacters = config["allowedCharacters"].Value;
            MinLength = config["minLength"].AsInt;
            MaxLength = config["maxLength"].AsInt;
        }
    }
}
