/*
 * Loads sprite atlases into one shared instance and serves sprites by key. Load runs RequirePack
 * for each named pack in parallel. Each pack reads a JSON atlas and its texture files from
 * persistent storage, and ParseTexture cuts every listed rect into a Sprite, spreading the work
 * over frames. LoadLocalPacks does the same for a single bundled splash atlas from Resources.
 * Plain sprites are stored under "pack.name" and animation frames under "pack.name_index", with a
 * frame count per key; the static getters read these maps and expect a load to have created the
 * instance first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ui.resolution;
using UnityEngine;
using utils.lang;
using utils.SimpleJSON;

namespace ui.assets {
    public class AssetManager {
        /// <summary>
        /// Created lazily by LoadLocalPacks or Load and cleared by Reset; every static getter reads
        /// it directly.
        /// </summary>
        private static AssetManager _instance;

        /// <summary>
        /// Names of persistent-storage packs whose atlas file was found, checked so each pack is
        /// parsed at most once per instance.
        /// </summary>
        private readonly HashSet<string> _packs = new HashSet<string>();
        private readonly HashSet<string> _localPacks = new HashSet<string>();
        /// <summary>
        /// Sprites whose index is 0 or -1, keyed "pack.name".
        /// </summary>
        private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
        /// <summary>
        /// Frames with any other index, keyed "pack.name_index".
        /// </summary>
        private readonly Dictionary<string, Sprite> _indexed = new Dictionary<string, Sprite>();
        /// <summary>
        /// Per "pack.name", the highest frame index seen plus one; a key appears only once a frame
        /// with an index other than 0 or -1 is parsed.
        /// </summary>
        private readonly Dictionary<string, int> _frameCount = new Dictionary<string, int>();

        private AssetManager() { }

        /// <summary>
        /// Dropping the instance discards every loaded sprite, so the next Load or LoadLocalPacks
        /// starts with empty maps and parses all packs again.
        /// </summary>
        public static void Reset() {
            _instance = null;
        }
        
        public static IEnumerator LoadLocalPacks() {
            if (_instance == null) _instance = new AssetManager();

            yield return _instance.RequireLocal();
        }

        public static IEnumerator Load(string[] packNames, system.CoroutineHelper helper, double progressSlice, Action<double> progressHandler) {
            if (_instance == null) _instance = new AssetManager();

            yield return _instance.LoadPacks(packNames, helper, progressSlice, progressHandler);
        }

        private IEnumerator LoadPacks(string[] packNames, system.CoroutineHelper helper, double progressSlice, Action<double> progressHandler) {
            // Each pack gets an equal share of the slice, and RequirePack splits it further per
            // atlas entry. Example: a slice of 0.6 over three packs gives 0.2 each.
            var slicePerPack = progressSlice / packNames.Length;
            yield return helper.Parallel(packNames
                .Select(p => RequirePack(p, slicePerPack, progressHandler))
                .ToArray());
        }

        private IEnumerator RequireLocal() {
            if (_localPacks.Contains("splash"))
                yield break;

            // Resolution Xhd picks the "xhd" folder and Xxhd picks "xxhd"; any other resolution
            // falls back to "xxxhd".
            var ext = Ui.Resolution.CurrentResolution() == ResolutionList.Xhd ? "xhd" : (Ui.Resolution.CurrentResolution() == ResolutionList.Xxhd ? "xxhd" : "xxxhd");

            var jsonAtlas = Resources.Load<TextAsset>("atlas/" + ext + "/splash");
            var texture = Resources.Load<Texture2D>("atlas/" + ext + "/splash_texture");

            // Marked as loaded before parsing, so a later call returns at once. Only the first
            // atlas entry is parsed, and it reports no progress.
            _localPacks.Add("splash");

            var json = JSON.Parse(jsonAtlas.text);
            yield return ParseTexture("splash", json.AsArray[0], texture, 0, null);
        }
        
        
        private IEnumerator RequirePack(string packName, double progressSlice, Action<double> progressHandler) {
            // A pack that is already loaded still reports its full slice, so the caller's total
            // progress still adds up.
            if (_packs.Contains(packName)) {
                progressHandler?.Invoke(progressSlice);
                yield break;
            }

            var assetPath = Application.persistentDataPath + "/assets/atlas/";
            var localAtlasPath = assetPath + packName + ".atlas";

            if (!Directory.Exists(assetPath))
                Directory.CreateDirectory(assetPath);
            
            // A missing atlas is not recorded in _packs, so a later Load tries the pack again.
            if (!CheckExistence(localAtlasPath)) {
                progressHandler?.Invoke(progressSlice);
                yield break;
            }

            // Recorded before parsing begins, so a repeat request for this name takes the early
            // exit above.
            _packs.Add(packName);
            
            var json = JSON.Parse(File.ReadAllText(localAtlasPath));
            var array = json.AsArray;
            var progressPerEntry = progressSlice / array.Count;
            
            for (int i = 0; i < array.Count; i++) {
                var node = array[i];
                // Each entry names a texture file in the same folder as the atlas. A missing file
                // skips the entry but still reports that entry's progress share.
                var textureName = node["pack"].Value;
                var texturePath = assetPath + textureName;
                
                if (!CheckExistence(texturePath)) {
                    progressHandler?.Invoke(progressPerEntry);
                    continue;
                }
                var textureData = File.ReadAllBytes(texturePath);
                
                // LoadImage resizes the texture to the decoded image, so the initial size does not
                // matter.
                var texture = new Texture2D(2, 2);
                texture.LoadImage(textureData);
                
                yield return ParseTexture(packName, node, texture, progressPerEntry, progressHandler);
            }
        }

        private IEnumerator ParseTexture(string packName, JSONNode node, Texture2D texture, double progressSlice, Action<double> progressHandler) {
            var timeSliceStart = Time.realtimeSinceStartup;
            
            var textureHeight = texture.height;
            var rects = node["rects"].AsArray;
            var progressPerRect = progressSlice / rects.Count;
            
            for (int j = 0; j < rects.Count; j++) {
                var rect = rects[j];
                var spriteName = rect["name"].Value;
                
                var x = rect["x"].AsInt;
                var y = rect["y"].AsInt;
                var w = rect["width"].AsInt;
                var h = rect["height"].AsInt;

                var splitLeft = 0;
                var splitRight = 0;
                var splitTop = 0;
                var splitBottom = 0;
                // Nine-slice borders are optional. The JSON order is left, right, top, bottom, and
                // each stays 0 when the array is absent.
                if (rect["split"].IsArray) {
                    splitLeft = rect["split"][0].AsInt;
                    splitRight = rect["split"][1].AsInt;
                    splitTop = rect["split"][2].AsInt;
                    splitBottom = rect["split"][3].AsInt;
                }
                
                var origW = rect["origW"].AsInt;
                var origH = rect["origH"].AsInt;
                var offsetX = rect["offsetX"].AsInt;
                var offsetY = rect["offsetY"].AsInt;
                var index = rect["index"].AsInt;
                
                // The pivot is normalized to the trimmed rect and shifted from the centre of the
                // untrimmed image by the trim offset. Example: origW 100, offsetX 10 and w 80 give
                // (50 - 10) / 80 = 0.5.
                var ax = (origW / 2d - offsetX) / w;
                var ay = (origH / 2d - offsetY) / h;

                // The atlas y is flipped into Unity's bottom-origin texture space: texture height
                // 1024, y 0 and h 64 give a rect starting at 960. Unity's border order is left,
                // bottom, right, top, hence the reordering; pixels per unit is 1.
                var sprite = Sprite.Create(texture, new Rect(x, textureHeight - y - h, w, h), new Vector2((float)ax, (float)ay), 1, 0, SpriteMeshType.Tight, new Vector4(splitLeft, splitBottom, splitRight, splitTop));

                // Example: frames indexed 0, 1 and 2 put frame 0 in _sprites and frames 1 and 2 in
                // _indexed, leaving a frame count of 3.
                if (index == -1 || index == 0) {
                    _sprites[packName + "." + spriteName] = sprite;
                } else {
                    _frameCount[packName + "." + spriteName] = Math.Max(_frameCount.GetOrDefault(packName + "." + spriteName), index + 1);
                    _indexed[packName + "." + spriteName + "_" + index] = sprite;
                }
                
                // Sets clamping on the shared atlas texture, repeated for each rect.
                sprite.texture.wrapMode = TextureWrapMode.Clamp;
                progressHandler?.Invoke(progressPerRect);
                
                var elapsed = Time.realtimeSinceStartup - timeSliceStart;
                // Time slicing: once more than 16 ms of real time has passed, the coroutine yields
                // a frame and restarts the clock, so a large atlas is spread over several frames.
                if (elapsed > 0.016) {
                    yield return null;
                    timeSliceStart = Time.realtimeSinceStartup;
                }
            }
        }

        /// <summary>
        /// Logs a warning instead of throwing, so callers can skip the missing file and carry on.
        /// </summary>
        private bool CheckExistence(string localPath) {
            if (!File.Exists(localPath)) {
                Debug.LogWarning("Atlas not found: " + localPath);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Keys take the form "pack.name"; a missing key logs a warning and returns null.
        /// </summary>
        public static Sprite GetSprite(string path) {
            var sprite = _instance._sprites.GetOrNull(path);
            if (sprite == null)
                Debug.LogWarning("Sprite " + path + " not found");
            return sprite;
        }

        /// <summary>
        /// Index 0 is served from the plain map, matching where ParseTexture stores frame 0; other
        /// indices look up "path_index".
        /// </summary>
        public static Sprite GetSpriteIndexed(string path, int index) {
            if (index == 0)
                return GetSprite(path);
            
            var sprite = _instance._indexed.GetOrNull(path+"_"+index);
            if (sprite == null)
                Debug.LogWarning("Sprite " + path +"["+index+ "] not found");
            return sprite;
        }
        
        /// <summary>
        /// Uses the dictionary indexer, so a path with no frames other than 0 or -1 has no entry
        /// and throws KeyNotFoundException.
        /// </summary>
        public static int FrameCount(string path) {
            return _instance._frameCount[path];
        }

        /// <summary>
        /// Only plain sprites are checked; indexed frames are not looked up.
        /// </summary>
        public static void CheckKey(string assetKey) {
            if (!_instance._sprites.ContainsKey(assetKey))
                throw new InvalidOperationException("Key " + assetKey + " not found");
        }
    }
}
