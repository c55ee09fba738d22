/*
 * Brings the local asset folder in line with a server index before the game starts. ProcessIndexer
 * asks the server for the index URL and the asset base URL. It downloads the index JSON when that
 * URL has changed or no local copy exists, compares each listed file's MD5 with the copy on disk,
 * and downloads the differing or absent files in parallel. It then stores the index URL, builds
 * GameState from lib/lib.json, sets the language and loads the requested packs. Progress is
 * reported as increments whose shares add up to the whole slice.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using api;
using library.root;
using state;
using system;
using system.init;
using system.localization;
using system.storage;
using ui.assets;
using ui.scene.splashLoader.indexer;
using utils.lang;
using utils.SimpleJSON;

namespace ui.scene.splashLoader {
    public static class Indexer {
        private static readonly string _indexUrl;
        private static readonly string _assetsRelativeUrl;

        /// <summary>
        /// This is the local copy of the index. ProcessIndexer reads it right after the download
        /// step, so it must exist by then.
        /// </summary>
        private static readonly string _indexerLocalPath = UnityEngine.Application.persistentDataPath + "/asset.index.json";
        
        private static bool _needDownloadIndexer = true;
        private static bool _needUpdateAssets = true;

        private static IEnumerator GetIndexer(Wrapper<string> indexerUrl, Wrapper<string> relativeUrl) {
            bool done = false;

            // Only the success callback sets done, so the WaitUntil below holds the coroutine
            // until both wrappers have been filled.
            yield return Loader.WaitForServer<R.IndexerResponse>(R.Indexer, response => {
                indexerUrl.Value = response.IndexerUrl;
                relativeUrl.Value = response.RelativeUrl;
                done = true;
            }, err => {
            });
            
            yield return new UnityEngine.WaitUntil(() => done);
        }

        public static IEnumerator ProcessIndexer(string[] packs, CoroutineHelper helper, double progressSlice, Action<double> progressHandler) {
            var actualIndexerUrl = new Wrapper<string>();
            var assetsRelativeUrl = new Wrapper<string>();
            yield return GetIndexer(actualIndexerUrl, assetsRelativeUrl);
            // The shares of progressSlice are .05 here, .05 after the index step, .6 across
            // downloads, .02 for the lib, .02 for the language and .26 for packs, which total 1.0.
            progressHandler(progressSlice * .05);
            
            UnityEngine.Debug.Log("Got indexer " + actualIndexerUrl.Value);
                
            string remoteIndexUrl = LocalStorage.RemoteIndexUrl;
            // The index is downloaded when the server's URL differs from the one stored on the
            // last run, or when there is no local index file.
            var needDownloadIndexer = remoteIndexUrl != actualIndexerUrl.Value || !File.Exists(_indexerLocalPath);
            
            var noUpdateFile = UnityEngine.Application.persistentDataPath + "/.disable_indexer";
            var needUpdateAssets = !File.Exists(noUpdateFile);
            // A .disable_indexer file turns off asset updates. When a local index is also present,
            // it skips the index download too, so the existing index and files are used as they
            // are.
            if (File.Exists(noUpdateFile) && File.Exists(_indexerLocalPath)) {
                needDownloadIndexer = false;
            }
                
            UnityEngine.Debug.Log("Start checking indexer  at " + UnityEngine.Time.realtimeSinceStartup);
            if (needDownloadIndexer) {
                yield return DownloadIndexer(actualIndexerUrl.Value, _indexerLocalPath);
            }
            progressHandler(progressSlice * .05);

            string indexData = File.ReadAllText(_indexerLocalPath);
            JSONNode indexer = JSON.Parse(indexData);

            var relativePath = UnityEngine.Application.persistentDataPath + "/assets/";
            var updateList = new System.Collections.Generic.List<UploadedAsset>();

            var fullSize = 0;
                   
            foreach (JSONNode file in indexer["files"].AsArray) {
                string filePath = relativePath + file["name"].Value;
                // Each name is resolved against the assets folder, and a name that lands outside
                // it, such as one beginning with ../, is skipped.
                if (!IsInsideFolder(relativePath, filePath)) {
                    UnityEngine.Debug.Log("Skipping asset outside of assets folder: " + file["name"].Value);
                    continue;
                }
                var needUpdate = true;

                if (File.Exists(filePath)) {
                    var remoteHash = file["hash"].Value;
                    var localHash = CalculateMd5(filePath);
                    needUpdate = remoteHash != localHash;
                }
                // With updates disabled, the hash of an existing file is still computed, but its
                // result is dropped and nothing is queued.
                if (!needUpdateAssets) needUpdate = false;
                
                if (!needUpdate) continue;

                var remoteFileUrl = assetsRelativeUrl.Value + "/" + (string)file["remoteRelativePath"];
                updateList.Add(new UploadedAsset(filePath, remoteFileUrl, file["size"].AsInt));
                fullSize += file["size"].AsInt;
            }

            // With nothing to download, the .6 share is reported at once so the total still
            // reaches the full slice.
            if (updateList.Count == 0) {
                progressHandler(progressSlice * .6);
                yield return null;
            }
            else {
                yield return helper.Parallel(
                    updateList.Select(a => DownloadFile(a, progressSlice * .6 * a.Size / fullSize, progressHandler))
                        .ToArray()
                );
            }

            // The URL is stored only after the downloads, so the next start compares against it.
            LocalStorage.RemoteIndexUrl = actualIndexerUrl.Value;

            // InitLib reads lib.json from the assets folder, so it has to follow the downloads.
            yield return InitLib();
            progressHandler(progressSlice * .02);

            L.SetLanguage();
            progressHandler(progressSlice * .02);

            yield return AssetManager.Load(packs, helper, progressSlice * .26, progressHandler);
            UnityEngine.Debug.Log("Indexer done");
        }

        private static IEnumerator DownloadFile(UploadedAsset file, double progressSlice, Action<double> progressHandler) {
            yield return file.Download(progressSlice, progressHandler);
        }

        private static IEnumerator DownloadIndexer(string url, string localPath) {
            UnityEngine.Debug.Log("Start download indexer  at " + UnityEngine.Time.realtimeSinceStartup);
            var www = new UnityEngine.WWW(url);
            yield return www;
            // The request is retried once a second for as long as it reports an error, with no
            // attempt limit.
            while (www.error != null) {
                UnityEngine.Debug.Log("Index download failed, trying again: " + www.error);
                www.Dispose();
                yield return new UnityEngine.WaitForSeconds(1);
                www = new UnityEngine.WWW(url);
                yield return www;
            }
            if (www.error == null) {
                string result = System.Text.Encoding.UTF8.GetString(www.bytes);
                // The body is decoded as UTF-8 and written as text, replacing any earlier index.
                File.WriteAllText(localPath, result);
                www.Dispose();
                yield return null;
            }

            UnityEngine.Debug.Log("End download indexer  at " + UnityEngine.Time.realtimeSinceStartup);
        }

        private static IEnumerator InitLib() {
            string libJsonData = File.ReadAllText(UnityEngine.Application.persistentDataPath + "/assets/lib/lib.json");
            try {
                GameState.InitFromLib(new LibRoot(JSON.Parse(libJsonData)));
            }
            catch (Exception e) {
                UnityEngine.Debug.Log("Lib Update error: " + e.Message + "\n" + e.StackTrace);
                // After logging, the exception is rethrown rather than swallowed.
                throw;
            }
            
            yield return null;
        }
        
        private static bool IsInsideFolder(string baseFolder, string path) {
            var fullBase = Path.GetFullPath(baseFolder);
            // A trailing separator is ensured so that a sibling such as assets2 cannot pass a
            // plain prefix test for assets.
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                !fullBase.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
                fullBase += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
        }

        private static string CalculateMd5(string filename) {
            using (MD5 md5 = MD5.Create()) {
                using (FileStream stream = File.OpenRead(filename)) {
                    return BytesToString(md5.ComputeHash(stream));
                }
            }
        }

        /// <summary>
        /// Each byte becomes two lowercase hex digits, for example 10 becomes 0a and 255 becomes
        /// ff, so a 16-byte MD5 gives 32 characters. The comparison with the index hash is
        /// case-sensitive.
        /// </summary>
        private static string BytesToString(byte[] bytes) => bytes.Aggregate(string.Empty,
                    (current, t) => current + Convert.ToString(t, 16).PadLeft(2, '0'))
                .PadLeft(32, '0');

    }
}
