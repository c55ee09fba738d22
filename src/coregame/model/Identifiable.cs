/*
 * Base for model objects holding an integer Id, read from the config's numeric "id" field when
 * present, otherwise drawn from a shared atomic counter whose first value is 1001.
 */
using coregame.engine;
using utils.SimpleJSON;

namespace coregame.model {
    public abstract class Identifiable {
        readonly public int Id;

        static int _nextId;

        public static int GetNextId() { return System.Threading.Interlocked.Increment(ref _nextId) + 1000; }

        protected Identifiable(JSONNode config) { Id = config["id"].IsNumber ? config["id"].AsInt : GetNextId(); }

        protected Identifiable(int id) { Id = id; }
    }
}
