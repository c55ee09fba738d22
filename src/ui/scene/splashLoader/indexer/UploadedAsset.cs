/*
 * Downloads one asset URL to a local path. It reports progress as increments of a fixed slice, so
 * the reports for one download sum to exactly that slice whether the request succeeds or fails.
 */
using System;
using System.Collections;
using System.IO;

namespace ui.scene.splashLoader.indexer {
    public class UploadedAsset {
        private readonly string _fileLocalPath;
        private readonly string _remoteUrl;
        public readonly int Size;

        public UploadedAsset(string fileLocalPath, string remoteUrl, int size) {
            _fileLocalPath = fileLocalPath;
            _remoteUrl = remoteUrl;
            Size = size;
        }

        public IEnumerator Download(double progressSlice, Action<double> progressHandler) {
            var www = new UnityEngine.WWW(_remoteUrl);
            
            double sliceValue = 0;
            while (!www.isDone) {
                var newValue = www.progress * progressSlice;
                // Only the change since the last frame is passed on. For example, with slice .1
                // and progress .4, .04 has been sent in total so far.
                progressHandler(newValue - sliceValue);
                sliceValue = newValue;
                yield return null;
            }
            
            // On error the file on disk is left as it was, and the rest of the slice is still
            // reported.
            if (www.error != null) {
                UnityEngine.Debug.LogWarning("Asset not downloaded: " + _remoteUrl + ": " + www.error);
                www.Dispose();
                progressHandler(progressSlice - sliceValue);
                yield break;
            }

            var fileDirPath = Path.GetDirectoryName(_fileLocalPath);
            // Folders for nested asset names are created when missing.
            if (!Directory.Exists(fileDirPath))
                Directory.CreateDirectory(fileDirPath);

            File.WriteAllBytes(_fileLocalPath, www.bytes);
            www.Dispose();
            
            progressHandler(progressSlice - sliceValue);
        }
    }
}
