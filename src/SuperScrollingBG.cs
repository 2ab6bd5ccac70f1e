/*
 * Builds a strip of background sprites by cloning Background NumberToReplicate times to its right
 * and parenting the clones to this object. Until GameOver is called, each frame it moves the whole
 * parent against the player's velocity and, when the leftmost sprite's screen position drops below
 * ResetLimit, moves that sprite past the right end and rotates the list so its first entry stays
 * the leftmost.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperScrollingBG : MonoBehaviour
{
    public GameObject Background;
    public int NumberToReplicate = 2;
    public float ResetLimit;

    public Vector2 RelativeSpeed = new Vector2(10, 10);
    public Vector2 Direction = new Vector2(-1, 0);

    Bounds spriteBounds;
    
    List<SpriteRenderer> backgrounds = new List<SpriteRenderer>();
    
    bool gameOver = false;
    static Camera cam;

    SpriteRenderer leftMost;

    void Start ()
    {
        if(cam == null)
        {
            cam = Camera.main;
        }

        SpriteRenderer _spriteRenderer0 = Background.GetComponent<SpriteRenderer>();
        backgrounds.Add(_spriteRenderer0);
        Bounds _spriteBounds = _spriteRenderer0.bounds;
        
        for (int i = 0; i < NumberToReplicate; i++)
        {
            // Clone i sits i + 1 sprite widths to the right, so with width 4 the clones start at 4
            // and 8.
            GameObject _GO_tempClone = Instantiate(Background.gameObject, 
                Background.transform.position + (i + 1)
                * new Vector3(_spriteBounds.size.x, 0, 0), 
                Quaternion.identity);

            SpriteRenderer _spriteRenderer = _GO_tempClone.GetComponent<SpriteRenderer>();
            backgrounds.Add(_spriteRenderer);
            
            _spriteRenderer.transform.SetParent(transform, true);
        }

        leftMost = backgrounds[0];
    }

    // Utilities
    public void GameOver()
    {
        gameOver = true;
    }

    void Update()
    {
        if (!gameOver)
        {
            CheckOutOfScreen();
            Move();
        }
    }

    // reset left-most bg to right side if reaches limit
    private void CheckOutOfScreen()
    {
        // Works in screen pixels, with the sprite's centre shifted 50 pixels left before the
        // comparison.
        if(cam.WorldToScreenPoint(leftMost.transform.position).x - 50f < ResetLimit)
        {
            MoveToRightEnd(leftMost);
        }
    }

    // set right-most bg x to new og_bound.right tail
    void MoveToRightEnd(SpriteRenderer movedBg)
    {
        spriteBounds = backgrounds[backgrounds.Count - 1].bounds;     
        
        // move to right
        movedBg.transform.position = new Vector3(
            spriteBounds.max.x + spriteBounds.extents.x, 
            spriteBounds.center.y, spriteBounds.center.z);

        backgrounds.Remove(movedBg);
        backgrounds.Add(movedBg);
        leftMost = backgrounds[0];
    }

    // move all bg
    void Move()
    {
        // Calculate Movement
        Vector3 movement = new Vector3(RelativeSpeed.x * Direction.x * Player._instance.RigidbodyComp.velocity.x,
            RelativeSpeed.y * Direction.y * Player._instance.RigidbodyComp.velocity.y,
            0f) * Time.deltaTime;

        // Move Clouds
        transform.position += movement;
    }
}
