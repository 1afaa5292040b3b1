/*
 * Draws one lightning bolt from a source to a target as a chain of sprite segments, redrawing a
 * fresh random zigzag every frame for a set time before the object hides itself. Init places the
 * object at the source, derives the segment count from distance and Size, hides and tops up a
 * reusable pool of segment sprites, then starts ShowLightning. That coroutine waits the delay,
 * plays the sound and runs the frame loop. When GameHandler's MoveDownSpeed is 0, it skips both
 * the wait and the drawing and hides the object straight away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BlockBlast
{

    public class Lightning : MonoBehaviour
    {
        public GameObject lightningPartPrefab;

        public float Size = 0.3f;// in world size
        public float MaxWidth = 0.3f; // height width

        public float PartWidth = 0.3f;// width of the part sprite

        public float PositionOffSet = 0.3f;// offset position between parts (0-1)

        private int numberOfParts = 0;
        /// <summary>
        /// Pool kept across Init calls; it only grows.
        /// </summary>
        private List<SpriteRenderer> parts = new List<SpriteRenderer>();

        public Vector3 offSet = Vector3.zero;

        // Use this for initialization
        public void Init(Vector3 source, Vector3 target,float duration, float delay)
        {
            transform.position = source;

            float distance = Vector3.Distance(source, target);

            // Truncated: a distance of 1.0 with Size 0.3 gives 3 segments.
            numberOfParts = (int)(distance / Size);

            for (int j = 0; j < parts.Count; j++)
            {
                parts[j].gameObject.SetActive(false);
            }

            // Tops the pool up to numberOfParts + 1, so at least one part exists even with 0
            // segments; ShowLightning reads the first part's bounds.
            for (int i = parts.Count; i <= numberOfParts; i++)
            {
                GameObject newPart = Instantiate(lightningPartPrefab);
                SpriteRenderer currentSprite = newPart.GetComponentInChildren<SpriteRenderer>();
                currentSprite.transform.SetParent(transform, false);

                currentSprite.transform.localPosition = Vector3.zero;
                currentSprite.transform.localScale = Vector3.one;

                currentSprite.gameObject.SetActive(false);
                parts.Add(currentSprite);
            }


            StartCoroutine(ShowLightning(source, target,duration,delay));
        }

        private IEnumerator ShowLightning(Vector3 source, Vector3 target, float duration, float delay)
        {
            // When MoveDownSpeed is 0, the delay is skipped and duration is forced to 0, so no
            // frame is drawn and the object hides right after the sound.
            if(GameHandler.instance.MoveDownSpeed != 0)
            {
                yield return new WaitForSeconds(delay);
            }


            if (GameHandler.instance.MoveDownSpeed == 0)
            {
                duration = 0;
            }

            Audio.instance.playSound("BlockBlast-Lightning");

            float startTime = Time.time;
             while ((Time.time - startTime) < duration && GameHandler.instance.MoveDownSpeed != 0)
            {
                // Points local x at the target, so segments laid out along local x run toward it.
                transform.right = target - transform.position;

                // reset all parts
                for (int i = 0; i < parts.Count; i++)
                {
                    parts[i].transform.localScale = Vector3.one;
                }

                float totalDistance = Vector3.Distance(source, target);

                float partDistance = totalDistance / numberOfParts;

                float partSize = parts[0].bounds.size.y;
                Vector3 lastPosition = Vector3.zero;
                bool lastLeft = UnityEngine.Random.Range(0, 2) == 0;
                for (int i = 0; i < numberOfParts; i++)
                {
                    parts[i].gameObject.SetActive(true);

                    Vector3 startPosition = lastPosition;

                    // Alternates the sign of the allowed range so successive points zigzag across
                    // the centre line.
                    float randomY = UnityEngine.Random.Range(0f, lastLeft ? MaxWidth : -MaxWidth);
                    lastLeft = !lastLeft;

                    // The last point has y 0, so the bolt ends on the line to the target.
                    Vector3 endPosition = new Vector3(partDistance * (i + 1), (i== numberOfParts - 1)  ? 0 : randomY, 0);

                    lastPosition = endPosition;

                    // Stretches the sprite to the segment length plus PositionOffSet of its own
                    // height at each end, so neighbours overlap; length 0.3, height 0.1 and offset
                    // 0.3 give (0.3 + 0.06) / 0.1 = 3.6.
                    float scaleY = ((Vector3.Distance(startPosition, endPosition) + (partSize * (PositionOffSet * 2))) / partSize);
                    float ScaleX = PartWidth / partSize;

                    parts[i].transform.localScale = new Vector3(ScaleX, scaleY, 1);
                
                    // Places the sprite PositionOffSet short of halfway along the segment; with
                    // 0.3 that is 20% from its start.
                    Vector3 center = startPosition - ((startPosition - endPosition) * (0.5f - PositionOffSet));
                    parts[i].transform.localPosition = center;
                    parts[i].transform.localEulerAngles = offSet + new Vector3(0, 0, AngleBetweenVector2(center, endPosition));

                }
                yield return null;
            }

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Signed angle from +x to vec2 - vec1, negative when vec2 is lower; from (0,0) to (1,-1)
        /// it gives -45.
        /// </summary>
        float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
        {
            Vector2 diference = vec2 - vec1;
            float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
            return Vector2.Angle(Vector2.right, diference) * sign;
        }
    }
}
