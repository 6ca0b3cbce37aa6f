/*
 * Keeps service results keyed by request URL; every read or write first runs a trim that, about
 * once a day, drops entries whose request ended over a day ago.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace ASLClient
{
    public class AslDataCache
    {
        private readonly ConcurrentDictionary<string, IAslClientUsage> cache = new ConcurrentDictionary<string, IAslClientUsage>();
        public IAslClientUsage this[string url]
        {
            get
            {
                TrimOldData();

                return cache.TryGetValue(url, out var result) ? result : null;
            }
            set
            {
                TrimOldData();
                // TryAdd keeps the first value for a URL, so writing an existing key changes
                // nothing.
                cache.TryAdd(url, value);
            }
        }

        private DateTime lastGathered;

        public void TrimOldData()       // Убирает из кеша данные, которые вообще семиметровый таракан помнит
        {
            var newGatherTime = DateTime.Now.AddDays(-1);

            // Cheap test outside the lock, repeated inside so only one caller trims.
            if (lastGathered > newGatherTime)
            {
                return;
            }

            lock (cache)
            {
                if (lastGathered > newGatherTime)
                {
                    return;
                }

                lastGathered = newGatherTime;

                // Entries without ResponseInfo compare as false here and are never trimmed.
                var keysTrimmed = cache
                    .Where(entry => entry.Value.ResponseInfo?.RequestEndTime < newGatherTime)
                    .Select(entry => entry.Key)
                    .Distinct().ToList();

                keysTrimmed.ForEach(url =>
                {
                    cache.TryRemove(url, out _);
                });
            }
        }
    }
}
