/*
 * Declares two empty event types, with ProgressEvent deriving from IndexEvent.
 */
namespace ui.scene.splashLoader.indexer.indexEvent {
    public class IndexEvent {
    }

    public class ProgressEvent : IndexEvent {
    }
}
