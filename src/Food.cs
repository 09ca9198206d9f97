using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A food on the field. The static list holds all the food lying there, which the hero picks from.
/// </summary>
public class Food : MonoBehaviour {
    public enum FOOD_TYPE {
        MEAT,
        LEAF,
        SHIT
    }

    /// <summary>
    /// Sprite names by FOOD_TYPE order.
    /// </summary>
    private static string[] SPRITES = { "meet", "leaf", "shit" };

    /// <summary>
    /// The hero finishes a food in this many bites.
    /// </summary>
    private int BITES = 3;

    private static List<Food> foodItems = new List<Food>();

    private FOOD_TYPE type;
    private int bites = 0;
    private bool moving = false;

    public static Food create(GameObject prefab, FOOD_TYPE type, Vector3 localPosition) {
        GameObject obj = Instantiate(prefab);
        obj.transform.localPosition = localPosition;
        return obj.AddComponent<Food>().init(type);
    }

    public Food init(FOOD_TYPE type) {
        this.type = type;
        GetComponent<SpriteRenderer>().sprite = GameSystem.getSprite(SPRITES[(int)type]);
        foodItems.Add(this);
        return this;
    }

    public static List<Food> getFoodItems() {
        return foodItems;
    }

    /// <summary>
    /// Forgets the food of an earlier scene; its objects went with that scene.
    /// </summary>
    public static void clearAll() {
        foodItems.Clear();
    }

    public void moveTo(Vector3 localPosition, float seconds) {
        this.moving = true;
        Sequence s = DOTween.Sequence();
        s.Append(transform.DOLocalMove(localPosition, seconds));
        s.AppendCallback(() => {
            this.moving = false;
        });
    }

    public bool isMoving() {
        return this.moving;
    }

    public FOOD_TYPE getType() {
        return this.type;
    }

    /// <summary>
    /// Takes a bite; true on the last one, when the food leaves the field.
    /// </summary>
    public bool eat() {
        this.bites++;
        if (this.bites < BITES) {
            return false;
        }
        foodItems.Remove(this);
        Destroy(gameObject);
        return true;
    }

    public static string saveToString() {
        FoodStruct foodStruct = new FoodStruct();
        foreach (Food food in foodItems) {
            foodStruct.foodPositions.Add(food.transform.localPosition);
            foodStruct.foodTypes.Add(food.type);
        }
        return JsonUtility.ToJson(foodStruct);
    }

    public static void loadFromString(string what) {
        if (what == string.Empty) {
            return;
        }
        FoodStruct foodStruct = JsonUtility.FromJson<FoodStruct>(what);
        for (int i = 0; i < foodStruct.foodTypes.Count; i++) {
            create(GameSystem.foodPrefab, foodStruct.foodTypes[i], foodStruct.foodPositions[i]);
        }
    }
}
