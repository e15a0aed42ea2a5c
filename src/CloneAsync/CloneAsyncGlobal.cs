/*
 * Runs road-segment clone jobs one at a time and spreads each clone over several frames.
 * AddCloneJob queues a job. Whenever no job is in progress, Update starts a CloneAsync coroutine
 * for the head of the queue. The coroutine creates an empty clone, copies the elements one yielded
 * step at a time, hands the result to the job's callback, and then dequeues the job so the next
 * one can start. Current exposes the most recently awoken instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.CloneAsync
{
    [DisallowMultipleComponent]
    public class CloneAsyncGlobal : MonoBehaviour
    {
        private static CloneAsyncGlobal current;
        private CloneJob currentCloneJob;
        private List<CloneJob> cloneJobs = new List<CloneJob>();

        public static CloneAsyncGlobal Current
        {
            get
            {
                return current;
            }
            private set
            {
                current = value;
            }
        }

        void Awake()
        {
            Current = this;
        }

        void OnDestroy()
        {
            // The static reference is cleared only if it still points at this instance, so a newer
            // instance that registered in Awake is kept.
            if (Current == this)
                Current = null;
        }

        public void AddCloneJob(RoadSegment sourceRoadSegment, Action<CloneJob> finishCallback)
        {
            CloneJob newJob = new CloneJob() { 
                sourceRoadSegment = sourceRoadSegment, 
                finishCallback = finishCallback };
            cloneJobs.Add(newJob);
        }

        void Update()
        {
            // currentCloneJob works as the busy flag. It stays set until the coroutine's last
            // steps, so at most one clone coroutine runs at a time.
            if (currentCloneJob == null && cloneJobs.Count > 0)
            {
                currentCloneJob = cloneJobs[0];
                StartCoroutine(CloneAsync());
            }
        }

        IEnumerator CloneAsync()
        {
            RoadSegment sourceRoadSegment = currentCloneJob.sourceRoadSegment;
            RoadSegment targetRoadSegment = sourceRoadSegment.GetEmptyClone();
            yield return null;

            int numberOfRoadElements = sourceRoadSegment.RoadElements.Count;

            for (int i = 0; i < numberOfRoadElements; i++)
            {
                yield return sourceRoadSegment.CloneElementAsync(i, targetRoadSegment);
            }
            yield return null;

            // targetRoadSegment is filled in only when a callback exists.
            if (currentCloneJob.finishCallback != null)
            {
                currentCloneJob.targetRoadSegment = targetRoadSegment;
                currentCloneJob.finishCallback(currentCloneJob);
            }
            yield return null;
            // The job leaves the queue only after its callback and one more frame, so Update
            // cannot start it a second time in the meantime.
            cloneJobs.Remove(currentCloneJob);
            currentCloneJob = null;
            yield return null;
        }

    }

    /// <summary>
    /// A queued clone request: the source segment, the clone produced for it, and the callback that
    /// receives the finished job.
    /// </summary>
    public class CloneJob
    {
        public RoadSegment sourceRoadSegment;
        public RoadSegment targetRoadSegment;
        public Action<CloneJob> finishCallback;
    }
}
