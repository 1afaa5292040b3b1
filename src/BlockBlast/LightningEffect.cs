/*
 * Plays a spinning central sprite that fades and grows in while a Lightning bolt strikes each
 * affected tile, then calls the caller's callback and hides itself. HitTiles starts
 * ShowLightnings, which tops up a pool of bolts and gives each bolt a start delay that grows with
 * grid distance to its tile. It then fades the sprites in and waits until the farthest bolt has
 * finished. Awake caches the colors and scale that OnEnable uses to reset the look, so each
 * activation starts invisible, and Update spins the main sprite every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BlockBlast
{

    public class LightningEffect : MonoBehaviour
    {
        public float SpinnigSpeed = 30;
        

        private SpriteRenderer[] sprites;
        private Color mainColor;
        private Color alpha;
        private Transform mainSprite;
        private Vector3 normalScale;

        private List<GameObject> lightnings = new List<GameObject>();
        // Use this for initialization
        private void Awake()
        {
            // Caches the first renderer's colour as the full colour, a transparent copy of it, and
            // the main sprite's scale, for use by OnEnable and the fade.
            sprites = GetComponentsInChildren<SpriteRenderer>();
            mainColor = sprites[0].color;
            alpha = mainColor;
            alpha.a = 0;
            mainSprite = GetComponentInChildren<SpriteRenderer>().transform;
            normalScale = mainSprite.localScale;
        }

        private void OnEnable()
        {
            // Resets every activation to invisible and zero scale, so the fade-in starts from
            // nothing.
            for(int i=0;i<sprites.Length;i++)
            {
                sprites[i].color = alpha;
            }

            mainSprite.localScale = Vector3.zero;
        }

        /// <summary>
        /// onFinish is called without a null check, so it must not be null.
        /// </summary>
        public void HitTiles(List<Tile> affectedTiles, Action onFinish)
        {
            StartCoroutine(ShowLightnings(affectedTiles,onFinish));
        }


        // Update is called once per frame
        void Update()
        {
            mainSprite.localEulerAngles +=(Vector3.forward * SpinnigSpeed*Time.deltaTime);
        }

        private IEnumerator ShowLightnings(List<Tile> affectedTiles, Action onFinish)
        {
            float fadeTime = 0.3f;
            float largetDelay = 0;
            float duration = 0.3f;
            float offest = 0.4f;

            // Grows the bolt pool to the tile count; any extra pooled bolts stay unused.
            for (int i = lightnings.Count; i < affectedTiles.Count; i++)
            {
                lightnings.Add(Instantiate(ReferanceHandler.instance.Lightning));
            }

            for (int i = 0; i < affectedTiles.Count; i++)
            {
                Vector3 source = transform.position;
                Vector3 target = affectedTiles[i].transform.position;

                // calculate delay
                float delay = (Vector2.Distance(
                    new Vector2(affectedTiles[i].GetX(), affectedTiles[i].GetY()),
                    new Vector2(TouchListener.GetTileFromTouch(transform.position).GetX(), TouchListener.GetTileFromTouch(transform.position).GetY()))*0.1f);

                // The delay is 0.1 s per unit of grid distance from this effect's tile, so a tile
                // 3 away gets 0.3 s; the largest delay is kept for the final wait.
                largetDelay = delay > largetDelay ? delay : largetDelay;

                Lightning lightning = lightnings[i].GetComponent<Lightning>();
                lightning.gameObject.SetActive(true);
                // Each bolt waits delay + 0.3 - 0.4, which is 0.1 s less than its delay, then
                // draws for 0.7 s, so it ends at delay + 0.6 s.
                lightning.Init(source,target,duration+offest, delay+fadeTime-offest);
            }


            float startTime = Time.time;
            float normalize = 0;
            // At MoveDownSpeed 0, the fade and the final wait are skipped, so onFinish runs before
            // HitTiles returns.
            if (GameHandler.instance.MoveDownSpeed == 0)
            {
                fadeTime = 0;
            }

            while (normalize < 1 && GameHandler.instance.MoveDownSpeed != 0)
            {
                normalize = (Time.time - startTime) / fadeTime;
                normalize = normalize > 1 ? 1 : normalize;

                for (int i=0;i<sprites.Length;i++)
                {
                    sprites[i].color = Color.Lerp(alpha,mainColor,normalize);
                }

                mainSprite.localScale = Vector3.Lerp(Vector3.zero,normalScale,normalize);

                yield return null;
            }

            if (GameHandler.instance.MoveDownSpeed != 0)
            {
                // The 0.3 s fade plus the largest delay plus 0.3 s ends exactly when the farthest
                // bolt ends.
                yield return new WaitForSeconds(largetDelay + duration);
            }

            onFinish();
            gameObject.SetActive(false);
        }
    }
}
