// Stands in for the maker's infrastructure library: the helpers that post work to a
// synchronization context and the built-in [Tag] string table (Garvanex.Infrastructure.Bindings).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Garvanex.Infrastructure.Bindings
{
    public static class Helpers
    {
        /// <summary>
        /// Queues the action on the context (the UI thread) without waiting; with no context it
        /// runs at once.
        /// </summary>
        public static void Post(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
                return;
            }

            context.Post(state => action(), null);
        }

        /// <summary>
        /// The built-in string table: tag (without brackets) to text. The OEM strings are laid
        /// over it; texts may hold other [Tag]s.
        /// </summary>
        public static IDictionary<string, string> GetTable()
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
    }

    public static class SynchronizationContextExtensions
    {
        /// <summary>
        /// Runs the action on the context (the UI thread) and waits for it; its exception reaches
        /// the caller. With no context it runs at once.
        /// </summary>
        public static void Send(this SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
                return;
            }

            context.Send(state => action(), null);
        }
    }
}
