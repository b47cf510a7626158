/*
 * An event about one application: it was started (its window appeared), closed, pinned to or
 * unpinned from the current activity, or its window was created.
 */
namespace Core.solmeren.state.manager {
    using Core.solmeren.state.application;

    public class ApplicationEvent {
        public enum TYPE { STARTED, CLOSED, PINNED, UNPINNED, WINDOWCREATED };

        private TYPE type;
        private IApplication application;

        public ApplicationEvent(TYPE t, IApplication application) {
            this.type = t;
            this.application = application;
        }

        public TYPE getEventType() {
            return this.type;
        }

        public IApplication getApplication() {
            return this.application;
        }
    }
}
