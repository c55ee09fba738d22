/*
 * Computes a refilling resource amount locally from the last server amount and timestamp, adding
 * units over time up to the library capacity. The watched function mutates the private fields, and
 * SecondsToNext reads the value that it leaves behind.
 */
using library.item.libraryItem;
using state.assetkey;
using system.stat;
using ui.x.prop;
using utils;
using utils.SimpleJSON;

namespace state.items
{
    public class SRefillable : SBaseItem<LibraryItemRefillable>
    {
        public int Capacity;
        private int _lastAmount;
        private int _lastGenTimestamp;
        private int _timeToNext;
        public Prop<int> SecondsToNext;

        public SRefillable(LibraryItemRefillable libItem) : base(libItem)
        {
        }

        public override void InitLibItem()
        {
            Capacity = LibItem.Capacity;
        }

        public override void UpdateFromJson(JSONNode item)
        {
            _lastGenTimestamp = item["lastGenTimestamp"];
            _lastAmount = item["amount"].AsInt;
        }

        protected override AAttr<int> CreateValue()
        {
            // Each evaluation adds at most one unit and moves the timestamp forward by exactly one
            // period. With a duration of 60, a timestamp of 1000 and now = 1130, the first
            // evaluation gives +1 and 1060, and the next gives +1 and 1120, leaving _timeToNext =
            // 50. Exactly 60 elapsed seconds add nothing, because the test is strict.
            var refilled = AWatch<int>.Watch(() =>
            {
                var now = UnixTime.Timestamp();
                var sinceLastChecked = now - _lastGenTimestamp;
                if (sinceLastChecked > LibItem.GenerateDuration && _lastAmount < LibItem.Capacity)
                {
                    _lastAmount++;
                    _lastGenTimestamp += LibItem.GenerateDuration;
                }

                _timeToNext = LibItem.GenerateDuration - (now - _lastGenTimestamp);
                return _lastAmount;
            });

            // Reflects only what the refill watch last computed, so it is current only after that
            // watch has evaluated.
            SecondsToNext = AWatch<int>.Watch(() => _timeToNext);

            var attr = new AAttr<int>(0);
            // The returned attribute is updated only when the computed amount differs from the
            // previous one.
            var changed = refilled.Cached((a, b) => a != b);
            attr.Listen(changed);
            return attr;
        }
    }
}
