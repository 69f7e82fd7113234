/*
 * Spawns shapes under a tagged screen canvas, each with a colour and type, a sprite loaded by name
 * and a random lifetime. SpawnRandomShapes repeats SpawnRandomShape, which picks random enum
 * values for ShapeToSpawn; that method builds the object and searches for a free spot inside the
 * main camera's view. Spawning relies on Awake having found the canvas first.
 */
using UnityEngine;

public class ShapeManager : MonoBehaviour
{
    public GameObject ShapeGO;

    private GameObject ScreenCanvasGO;

    public enum Type { Triangle, Square, Circle }
    public enum Color { Green, Red, Yellow, Purple, Blue }

    void Awake()
    {
        ScreenCanvasGO = GameObject.FindGameObjectWithTag("ScreenCanvasTag");
    }

    public void SpawnRandomShapes(int min, int max, float minLifeTime, float maxLifeTime)
    {
        // The integer overload excludes max, so min 2 and max 5 asks for 2, 3 or 4 shapes, though
        // some may still be discarded for lack of space.
        int iter = Random.Range(min, max);

        for (var i = 0; i < iter; i++)
        {
            SpawnRandomShape(minLifeTime, maxLifeTime);
        }
    }
    public void SpawnRandomShape(float minLifeTime, float maxLifeTime)
    {
        // Exclusive upper bounds 3 and 5 equal the member counts of Type and Color, so every
        // member can be picked.
        Type randomType = (Type)Random.Range(0, 3);
        Color randomColor = (Color)Random.Range(0, 5);

        ShapeToSpawn(randomColor, randomType, minLifeTime, maxLifeTime);
    }

    public void ShapeToSpawn(Color color, Type type, float minLifeTime, float maxLifeTime)
    {
        var bottomLeft = Camera.main.ViewportToWorldPoint(new Vector2(0, 0));
        var topRight = Camera.main.ViewportToWorldPoint(new Vector2(1, 1));

        GameObject shapeGO = Instantiate(ShapeGO);
        shapeGO.transform.SetParent(ScreenCanvasGO.transform);
        shapeGO.GetComponent<ShapeEffect>().Color = color;
        shapeGO.GetComponent<ShapeEffect>().Type = type;
        shapeGO.GetComponent<ShapeEffect>().LifeTime = Random.Range(minLifeTime, maxLifeTime);

        string colorString = color.ToString().ToLower();
        string typeString = type.ToString().ToLower();

        // The resource name is the lower-cased color and type joined by an underscore, e.g.
        // Color.Red with Type.Circle loads "red_circle". The shape takes the same name, which the
        // rounds match on.
        shapeGO.name = string.Format("{0}_{1}", colorString, typeString);
        // The sprite must be set before the bounds are read below, since the size comes from the
        // renderer.
        shapeGO.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(shapeGO.name);

        Vector3 sizeWithSprite = shapeGO.GetComponent<SpriteRenderer>().bounds.size;
        float diagInSprite = Mathf.Sqrt(sizeWithSprite.x * sizeWithSprite.x + sizeWithSprite.y * sizeWithSprite.y);
        float newRadius = shapeGO.GetComponent<CircleCollider2D>().radius;
        Vector2 randomPos;
        int iter = 0;
        bool overlaps;

        do
        {
            iter++;
            // Each axis is inset by half the sprite's diagonal so the whole sprite stays inside
            // the camera view.
            randomPos = new Vector2(
                Random.Range(bottomLeft.x + diagInSprite / 2.0f, topRight.x - diagInSprite / 2.0f),
                Random.Range(bottomLeft.y + diagInSprite / 2.0f, topRight.y - diagInSprite / 2.0f));

            // Any 2D collider within the collider's radius of the candidate point counts as a
            // clash.
            overlaps = Physics2D.OverlapCircle(randomPos, newRadius) != null;

        } while (overlaps && iter < 10);

        // After ten clashing attempts the shape is destroyed, so a call can end up spawning
        // nothing.
        if (overlaps)
        {
            Destroy(shapeGO);
        }
        else
        {
            shapeGO.transform.position = randomPos;
        }


    }
}
