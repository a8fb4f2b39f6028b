/*
 * Fills a shop slot with one random item prefab, parented under shop1, on start and on each
 * reroll. shop first destroys this object's children, then rolls 1 to 100. Rolls 1-45 give a stat
 * item, 46-70 the life item, 71-95 jump or dash, and 96-100 fireball or rotating knife. Update
 * copies the fire, sprint and knife flags from othershop1, so ownership recorded in either slot
 * changes the later rolls here.
 */
using UnityEngine;

public class 商品生成 : MonoBehaviour
{
    public GameObject damage;
    public GameObject speed;
    public GameObject jumpforce;
    public GameObject overattack;
    public GameObject addlife;
    public GameObject addjump;
    public GameObject addfire;
    public GameObject addfiredamage;
    public GameObject addsprint;
    public GameObject addsprinttime;
    public GameObject addrotateknife;
    public GameObject shop1;
    public int product;
    public int value;
    public bool havefire;
    public bool havesprint;
    public bool haveknife;
    public GameObject othershop1;

    private void Start()
    {
        shop();
    }

    /// <summary>
    /// Checks gold but deducts nothing itself.
    /// </summary>
    public void Product()
    {
        // A reroll needs at least the refresh price in gold, the same test price.Price charges by.
        if (GameObject.Find("Doge").GetComponent<PlayerController>().gold >= GameObject.Find("UI/超商/刷新").GetComponent<price>().pricenum)
        {
            shop();
        }
    }
    public void Update()
    {
        // These flags only go from false to true; nothing in this class clears them.
        if (othershop1.GetComponent<商品生成>().havefire)
        {
            havefire = true;
        }
        if (othershop1.GetComponent<商品生成>().havesprint)
        {
            havesprint = true;
        }
        if (othershop1.GetComponent<商品生成>().haveknife)
        {
            haveknife = true;
        }
    }
public void shop()
    {
        // Walking backward keeps the indices valid while DestroyImmediate removes children at
        // once.
        for (int i = transform.childCount-1; i >=0 ; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
        // The integer Random.Range excludes its upper bound, so value is 1 to 100. The bands below
        // give 45, 25, 25 and 5 percent.
        value = Random.Range(1, 101);
        if (value <= 45)
        {
            // With overattack at 0.5 or more, the stat roll is 1 to 4 and includes the overattack
            // item; below 0.5 it is 1 to 3.
            if(GameObject.Find("Doge/attack").GetComponent<attack>().overattack >= 0.5)
                product = Random.Range(1, 5); 
                
            if (GameObject.Find("Doge/attack").GetComponent<attack>().overattack < 0.5)
            {
                product = Random.Range(1, 4);
            }

            if (product == 1)
            {
                Instantiate(damage, transform.position, Quaternion.identity, shop1.transform);
            }

            if (product == 2)
            {
                Instantiate(speed, transform.position, Quaternion.identity, shop1.transform);
            }

            if (product == 3)
            {
                Instantiate(jumpforce, transform.position, Quaternion.identity, shop1.transform);
            }

            if (product == 4)
            {
                Instantiate(overattack, transform.position, Quaternion.identity, shop1.transform);
            }
        }

        if (value > 45 && value <= 70)
        {
            Instantiate(addlife, transform.position, Quaternion.identity,shop1.transform);
        }

        if (value > 70 && value <= 95)
        {
            // product is 1 or 2. If the dash is already owned, its duration upgrade is offered
            // instead.
            product = Random.Range(1, 3);
            if (product == 1)
            {
                Instantiate(addjump, transform.position, Quaternion.identity, shop1.transform);
            }
            if (product == 2)
            {
                if(!havesprint)
                Instantiate(addsprint, transform.position, Quaternion.identity, shop1.transform);
                else
                {
                    Instantiate(addsprinttime, transform.position, Quaternion.identity, shop1.transform);
                }
            }
        }
        if (value > 95 && value <= 100)
        {
            // Same two-way roll; with havefire set, the fireball is replaced by its damage
            // upgrade.
            product = Random.Range(1, 3);
            if (product == 1)
            {
                if(!havefire)
                Instantiate(addfire, transform.position, Quaternion.identity, shop1.transform);
                else
                {
                    Instantiate(addfiredamage, transform.position, Quaternion.identity, shop1.transform);
                }
            }
            if (product == 2)
            {
                Instantiate(addrotateknife, transform.position, Quaternion.identity, shop1.transform);
            }
        }
    }
     
}
