/*
 * Lays prefab segments end to end along x ahead of a moving player and removes those left behind.
 * Each frame, Update shifts a child "anchor" by the player position times ParallaxValue, ignoring
 * y, and stores the anchor's drift as paralaxDelta. UpdateForPos then spawns until the frontier
 * currentEndPos is ForwardSpawnRange ahead of the player, and clears old segments. Spawned objects
 * are parented to the anchor and keyed by the frontier value where they began, so ResetLevel can
 * destroy them all and restart. Awake creates the anchor and must run before Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Project.Scripts.Views.Common
{
    public class PatternSpawner : MonoBehaviour
    {
        [SerializeField] private float ForwardSpawnRange;
        [SerializeField] private float BackSpawnRange;
        [SerializeField] private float SpawnPadding;
        [SerializeField] private float ParallaxValue;
        [SerializeField] private SpawnPattern[] patterns;
        [SerializeField] private bool usePool;
        [SerializeField] private Transform playerPos;

        /// <summary>
        /// The key is the frontier x where the pattern started. Float keys match only on exact
        /// equality, and a repeated key replaces the older object (see SpawnNewPattern).
        /// </summary>
        private readonly IDictionary<float,GameObject> instancedPatterns = new Dictionary<float, GameObject>();

        private Transform anchorTransform;
        private Vector3 anchorDefaultPos;
        private Vector2 paralaxDelta;
        /// <summary>
        /// The x where the next pattern begins. It grows by each pattern's sizeX plus its random x
        /// offset.
        /// </summary>
        private float currentEndPos;

        [SerializeField]
        private bool randomXOffset;
        [SerializeField]
        private float randomXOffsetFrom;
        [SerializeField]
        private float randomXOffsetTo;

        [SerializeField]
        private bool randomYPosition;
        [SerializeField] 
        private float randomYPositionStart;
        [SerializeField]
        private float randomYPositionEnd;

        [SerializeField]
        private bool randomScale;
        [SerializeField]
        private float randomScaleFrom;
        [SerializeField]
        private float randomScaleTo;

        /// <summary>
        /// The first predifinedPatternsNumber spawns after Awake or ResetLevel use
        /// patterns[predifinedPatternsIndex]; later spawns pick at random.
        /// </summary>
        [SerializeField]
        private int predifinedPatternsNumber;
        [SerializeField]
        private int predifinedPatternsIndex;
        private int predifinedPatternCurrentIndex;


        /// <summary>
        /// Offsets each instance by this fraction of sizeX, so the prefab pivot lands at that point
        /// across the segment width.
        /// </summary>
        [SerializeField, Range(0,1)] 
        private float pivotPercentPos; //0 - from left, 1 - from right            

        public void ResetLevel()
        {
            anchorTransform.localPosition = Vector3.zero;
            currentEndPos = SpawnPadding;
            foreach (var instancedPattern in instancedPatterns)
            {
                instancedPattern.Value.SmartDestroy();
            }
            instancedPatterns.Clear();
            predifinedPatternCurrentIndex = 0;
        }

        private void Awake()
        {
            // A zero padding counts as unset and becomes -BackSpawnRange, so the first segment
            // starts BackSpawnRange behind the origin.
            if (SpawnPadding == 0)
            {
                SpawnPadding = -BackSpawnRange;
            }

            var go = new GameObject("anchor");
            anchorTransform = go.transform;
            anchorTransform.SetParent(transform);
            anchorTransform.localPosition = Vector3.zero;
            currentEndPos = SpawnPadding;
            // Captured once. The parallax offset is always added to this stored position, not to
            // the anchor's current one.
            anchorDefaultPos = transform.position;

        }

        private void Update()
        {
            var playerAchorPos = playerPos.position * ParallaxValue;
            playerAchorPos.y = 0;
            if (anchorTransform != null)
            {
                anchorTransform.position = anchorDefaultPos + playerAchorPos;
                                
                // This is the negated applied offset. E.g. player x 100 with ParallaxValue 0.2
                // moves the anchor +20, so paralaxDelta.x = -20.
                paralaxDelta = anchorDefaultPos - anchorTransform.position;

                UpdateForPos(playerPos.position.x);
            }
        }

        private void UpdateForPos(float xPos)
        {
            // Spawning runs while currentEndPos - ForwardSpawnRange - paralaxDelta.x <= xPos. E.g.
            // currentEndPos 50, range 30, delta -20 gives 40, so a player at x 40 triggers it. Old
            // patterns are cleared only on frames that spawned.
            if (currentEndPos - ForwardSpawnRange - paralaxDelta.x < xPos)
            {
                while (currentEndPos - ForwardSpawnRange - paralaxDelta.x <= xPos)
                {
                    SpawnNewPattern();
                }

                ClearOldPatterns(xPos);
            }
        }

        private void SpawnNewPattern()
        {

            SpawnPattern newPattern = null;
            GameObject instanced = null;

            var xPos = 0f;
            if (randomXOffset)
                xPos = Random.Range(randomXOffsetFrom, randomXOffsetTo);

            newPattern = GetRandomPattern();
            // World x is the frontier minus paralaxDelta.x (adding the anchor's shift), plus the
            // pivot offset and random gap. z follows the anchor.
            instanced = Instantiate(newPattern.prefab, new Vector3(currentEndPos - paralaxDelta.x + newPattern.sizeX*pivotPercentPos + xPos, 0, anchorTransform.position.z), Quaternion.identity) as GameObject;
            instanced.transform.SetParent(anchorTransform);

            // y is set in local space after parenting, so height is relative to the anchor.
            var pos = instanced.transform.localPosition;
            if(randomYPosition)
                pos.y = Random.Range(randomYPositionStart, randomYPositionEnd);
            else
                pos.y = 0f;
            instanced.transform.localPosition = pos;

            if (randomScale)
            {
                var rand = Random.Range(randomScaleFrom, randomScaleTo);
                instanced.transform.localScale = new Vector3(rand, rand, rand);
            }

            // If an object already sits at this frontier key, it is destroyed and replaced rather
            // than letting Add throw.
            if (instancedPatterns.ContainsKey(currentEndPos))
            {
                var val = instancedPatterns[currentEndPos];
                instancedPatterns.Remove(currentEndPos);
                val.SmartDestroy();
            }
            instancedPatterns.Add(currentEndPos, instanced);

            // The random x offset also widens the gap before the next pattern.
            currentEndPos += newPattern.sizeX + xPos;

        }

        private SpawnPattern GetRandomPattern()
        {
            SpawnPattern newPattern;
            // The integer Random.Range excludes its upper bound, so the random pick covers every
            // index of patterns.
            if (predifinedPatternCurrentIndex < predifinedPatternsNumber)
            {
                predifinedPatternCurrentIndex++;
                newPattern = patterns[predifinedPatternsIndex];
            }
            else {
                newPattern = patterns[Random.Range(0, patterns.Length)];
            }

            return newPattern;
        }

        private void ClearOldPatterns(float currentPos)
        {
            // Candidates are gathered first because removing from a dictionary while enumerating
            // it throws.
            Dictionary<float, GameObject> toDel = null;
            foreach (var instancedPattern in instancedPatterns)
            {
                // A pattern is dropped once its start key is below currentPos - BackSpawnRange +
                // paralaxDelta.x, the same shifted frame as the frontier.
                if (instancedPattern.Key < currentPos - BackSpawnRange + paralaxDelta.x)
                {
                    toDel = toDel ?? new Dictionary<float, GameObject>();
                    toDel.Add(instancedPattern.Key, instancedPattern.Value);
                }
            }

            if (toDel != null)
                foreach (var toDelItem in toDel)
                {
                    // Removes through the key/value-pair collection interface, which removes only
                    // when both the key and the stored object match.
                    instancedPatterns.Remove(toDelItem);
                    toDelItem.Value.SmartDestroy();
                }
        }
    }
}
