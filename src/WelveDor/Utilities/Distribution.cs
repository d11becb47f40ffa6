/*
 * Picks chunk ids at random by weight, with usage limits per chunk. Each chunk queues the call
 * numbers at which it was picked, and a chunk whose queue holds maxUsages entries is left out of
 * the draw. Before a draw, the first two methods drop at most one expired entry per chunk. Every
 * Get call advances the shared call counter, even when nothing is picked, and gives false with
 * int.MinValue when no chunk can be drawn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace WelveDor.Utilities
{
    [System.Serializable]
    public struct DistributionLimit
    {
        public int interval;
        public int maxUsages;
    }

    [System.Serializable]
    public struct DistributionChunk
    {
        public int id;
        public string sID;
        public float weight;
        public DistributionLimit limit;
        /// <summary>
        /// Chunks are structs, copied by foreach and LINQ, but this queue is a reference, so an
        /// Enqueue or Dequeue on a copy reaches the chunk stored in the list.
        /// </summary>
        internal Queue<int> occurenceQueue;
    }

    public class Distribution
    {
        private List<DistributionChunk> _chunks = new List<DistributionChunk>();

        private int _spawnCallNumber;

        public void AddSet(DistributionChunk chunk)
        {
            // Only chunks added here get a queue; the pick methods read it on every chunk.
            chunk.occurenceQueue = new Queue<int>();
            _chunks.Add(chunk);
        }

        public void RemoveSet(int id)
        {
            // Only the first chunk with a matching id is removed; duplicates stay.
            var index = _chunks.FindIndex((p) => p.id == id);
            if (index > -1)
            {
                _chunks.RemoveAt(index);
            }
        }

        public bool GetNextId(out int id)
        {

            foreach (var chunk in _chunks)
            {
                // With interval 3, an oldest entry of 5 and a call number of 9, |5-9| = 4 > 3, so
                // the entry expires. Only one entry per chunk can expire on each call.
                if (chunk.occurenceQueue.Count > 0 && Mathf.Abs(chunk.occurenceQueue.Peek() - _spawnCallNumber) > chunk.limit.interval)
                {
                    chunk.occurenceQueue.Dequeue();
                }
            }

            // A maxUsages of 0 or less leaves a chunk out of every draw.
            var filteredChunks = _chunks.Where((chunk) => chunk.occurenceQueue.Count < chunk.limit.maxUsages).ToArray();

            var sum = filteredChunks.Sum(chunk => chunk.weight);

            float currentWeight = 0;
            int returnId = int.MinValue;
            bool successfull = false;

            // Both ends of the float range can come up, so the draw may equal sum, which the last
            // chunk's running total still reaches.
            float randomValue = Random.Range(0, sum);

            foreach (var chunk in filteredChunks)
            {

                currentWeight += chunk.weight;
                // With >=, a random value of exactly 0 picks the first chunk; a sum of 0 picks none.
                if (sum > 0 && currentWeight >= randomValue)
                {
                    returnId = chunk.id;
                    chunk.occurenceQueue.Enqueue(_spawnCallNumber);
                    successfull = true;
                    break;
                }

            }
            _spawnCallNumber++;
            id = returnId;
            return successfull;
        }

        public bool GetNextIdLimited(out int id, int traversalEnd)
        {
            foreach (var chunk in _chunks)
            {
                // For entries at or before the current call number, this matches the absolute
                // difference test in GetNextId.
                if (chunk.occurenceQueue.Count > 0 && chunk.occurenceQueue.Peek() + chunk.limit.interval < _spawnCallNumber)
                {
                    chunk.occurenceQueue.Dequeue();
                }
            }
            var filteredChunks = _chunks.Where((chunk) => chunk.occurenceQueue.Count < chunk.limit.maxUsages).ToArray();

            float filteredSum = 0f;
            // Weights 2, 2, 4 with traversalEnd 2 give a sum of 4, so the third chunk can never be
            // reached; a traversalEnd past the count sums them all.
            for (int i = 0; i < traversalEnd && i < filteredChunks.Length; ++i)
                filteredSum += filteredChunks[i].weight;

            // An empty filtered list or zero weights give a sum of 0, which the check below turns
            // into no pick.
            float randomValue = Random.Range(0, filteredSum);
            float currentWeight = 0f;
            int returnId = int.MinValue;
            bool successfull = false;

            foreach (var chunk in filteredChunks)
            {

                currentWeight += chunk.weight;
                if (filteredSum > 0 && currentWeight >= randomValue)
                {
                    returnId = chunk.id;
                    chunk.occurenceQueue.Enqueue(_spawnCallNumber);
                    successfull = true;
                    break;
                }

            }
            _spawnCallNumber++;
            id = returnId;
            return successfull;
        }

        /// <summary>
        /// Reads the usage limits without changing them: no entries expire and the pick is not
        /// queued, so only the call counter moves.
        /// </summary>
        public bool GetNextIdLimitedArial(out int id, int traversalEnd)
        {
            // The queues here reflect picks and expiries made by the other two methods.
            var filteredChunks = _chunks.Where((chunk) => chunk.occurenceQueue.Count < chunk.limit.maxUsages).ToArray();

            float filteredSum = 0f;
            for (int i = 0; i < traversalEnd && i < filteredChunks.Length; ++i)
            {
                filteredSum += filteredChunks[i].weight;
            }

            float randomValue = Random.Range(0, filteredSum);
            float currentWeight = 0f;
            int returnId = int.MinValue;
            bool successfull = false;

            foreach (var chunk in filteredChunks)
            {

                currentWeight += chunk.weight;
                if (filteredSum > 0 && currentWeight >= randomValue)
                {
                    returnId = chunk.id;
                    successfull = true;
                    break;
                }

            }
            _spawnCallNumber++;
            id = returnId;
            return successfull;
        }

    }

}
