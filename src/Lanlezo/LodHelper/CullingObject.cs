using System.Collections.Generic;
using UnityEngine;

namespace Lanlezo.LodHelper
{
	/// <summary>
	/// Generic Element for CullingGroup
	/// Provides API for:
	/// 1) Setting and Updating CullingGroup
	/// 2) Looping through items in the CullingGroup
	/// 3) Cleaning Up
	/// </summary>
	[System.Serializable]
	internal class CullingObject<T> where T : Component
    {
        /// <summary>
        /// Null until PopulateCullingGroup runs and again after CleanUpCullingGroups; AddElement
        /// and RemoveElement then only touch the lists.
        /// </summary>
        public CullingGroup cullingGroup { get; private set; }
        public CullingDistance distanceType { get; private set; }

        public List<T> targetTable = new();
        /// <summary>
        /// Index i here is the sphere for targetTable[i], and CullingGroupEvent.index is read back
        /// as an index into targetTable, so every add or remove must touch both lists at the same
        /// position.
        /// </summary>
        public List<BoundingSphere> boundingSpheres = new(250); //This list MUST be the same size with targetTable

		CullingGroup.StateChanged eventCallback;
		public void PopulateCullingGroup(CullingDistance distanceType, CullingGroup.StateChanged eventCallback, Camera targetCam)
		{
			cullingGroup = new CullingGroup();
			this.distanceType = distanceType;
			this.eventCallback = eventCallback;
			cullingGroup.onStateChanged = eventCallback;
			cullingGroup.SetDistanceReferencePoint(targetCam.transform);
			cullingGroup.targetCamera = targetCam;
			// The group reads from the array it is handed, so any later change to the list has to
			// be pushed again with a fresh array.
			cullingGroup.SetBoundingSpheres(boundingSpheres.ToArray());
			// The count limits how many spheres of the array are tested; an empty list gives a
			// count of zero and no events.
			cullingGroup.SetBoundingSphereCount(boundingSpheres.Count);
		}

		/// <summary>
		/// Skips destroyed, missing or inactive entries, so callers never force-cull something that
		/// is gone or hidden by its hierarchy.
		/// </summary>
		public IEnumerable<T> GetActiveEntries()
		{
			for (var i = 0; i < targetTable.Count; ++i)
			{
				if (targetTable[i] == null || targetTable[i].GetComponent<Transform>() == null || !targetTable[i].gameObject.activeInHierarchy)
					continue;
				yield return targetTable[i];
			}
		}

		//Update CullingGroup to take in new bounding sphere
		public void AddBoundingSphere(T component, Vector3 position, float radius)
        {
            boundingSpheres.Add(new BoundingSphere(position, radius));
        }

        //Used in death pool, some objects are spawned and despawned during the game
        public void AddElement(T component, Vector3 position, float radius)
        {
            // A component already in the table keeps its slot and only gets its sphere moved, so a
            // respawned pooled object is never listed twice.
            var index = targetTable.IndexOf(component);

            if (index == -1)
            {
                targetTable.Add(component);
                AddBoundingSphere(component, position, radius);
            }
            else
            {
                if (index < boundingSpheres.Count)
                {
                    boundingSpheres[index] = new BoundingSphere(position, radius);
                }
            }

            // Before the group exists the lists are only filled; PopulateCullingGroup later hands
            // them over in one go.
            if (cullingGroup != null)
            {
                cullingGroup.SetBoundingSpheres(boundingSpheres.ToArray());
                cullingGroup.SetBoundingSphereCount(boundingSpheres.Count);
            }
        }

        //Remove the component from culling bound logic through CullingGroup
        public void RemoveElement(T component)
        {
            if (targetTable.Contains(component))
            {
                var index = targetTable.IndexOf(component);
                // Both lists drop the same index, so later entries shift down together and sphere
                // indices keep pointing at the right target.
                targetTable.RemoveAt(index);
                boundingSpheres.RemoveAt(index);
                //Update CullingGroup to take in new bounding sphere
                if (cullingGroup != null)
                {
                    cullingGroup.SetBoundingSpheres(boundingSpheres.ToArray());
                    cullingGroup.SetBoundingSphereCount(boundingSpheres.Count);
                }
            }
        }

        //Dispose and Clean CullingGroup
        public void CleanUpCullingGroups()
        {
            //Unsubscribed the event https://docs.unity3d.com/ScriptReference/CullingGroup-onStateChanged.html
            if (cullingGroup != null)
            {
                // The callback is detached before Dispose so no event reaches a handler after its
                // group is gone.
                cullingGroup.onStateChanged -= eventCallback;
                cullingGroup.Dispose();
                cullingGroup = null;
            }
        }

        //Clean the tables
        public void CleanUpTables()
        {
			// Only clears the lists; a live culling group keeps its last sphere array until Setup
			// or AddElement pushes a new one.
			Debug.Log($" == Culling Object {(typeof(T))} cleaning up tables == ");
			if (targetTable != null)
            {
                targetTable.Clear();
            }

            if (boundingSpheres != null)
            {
                boundingSpheres.Clear();
            }
        }
    }
}
