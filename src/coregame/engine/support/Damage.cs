/*
 * Immutable value holding a damage amount plus critical and dodge flags, all set once in the
 * constructor.
 */
namespace coregame.engine.support
{
    public class Damage
    {
        public readonly bool IsCrit;
        public readonly bool IsDodge;

        public readonly int Value;

        public Damage(int value, bool isCrit, bool isDodge)
        {
            Value = value;
            IsCrit = isCrit;
            IsDodge = isDodge;
        }
    }
}
