using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//script handles level generation and puts gameobject pieces in place, while destroying unused pieces
public class Generator : MonoBehaviour
{//things to be instantiated public, regions mark different level parts

    private float playerLocationX;
    private bool removeReady, generateReady;
    /// <summary>
    /// Spawned pieces in placement order: index 0 is the oldest, the last entry is the newest.
    /// </summary>
    List<Transform> levelModules = new List<Transform>();
    /// <summary>
    /// Pieces still to be spawned. GenerateNewPiece dequeues one and then peeks the next, so the
    /// queue must hold at least two entries on entry.
    /// </summary>
    Queue<Transform> objectQueue = new Queue<Transform>();
    List<Transform> berryList = new List<Transform>();
    List<Transform> chiliList=new List<Transform>();
    List<Transform> berriesToActivate = new List<Transform>();
    List<Transform> chiliesToActivate = new List<Transform>();
    private int difficulty;
    private Transform placeholder;
    private int randomValue;
    private Vector3 nextPosition;
    private bool gameready;
    [Header("Level part data")]
    public Vector3 Location;
    public Transform Player, AlkuPala;
    public int DistanceToFirst, DistanceToLast; //how far can player go without destroying pieces
    [Header("Different levels c")]
    public Transform[] First;
    public Transform[] Second;
    public Transform[] Third;
    public bool OnlyFirstArray; //which levels are used in which cases
    // Use this for initialization
    void Start()
    {	//generates first pieces with prefab
        nextPosition.y = Location.y;
        nextPosition.z = Location.z;
        generateReady = true;
        removeReady = true;
        placeholder = AlkuPala;
        objectQueue.Enqueue(placeholder);
        // The starting piece plus one pick are queued before the first call, and each call
        // dequeues one and enqueues one, so the queue never drops below two here.
        for(int i=0;i<3;i++){
        placeholder = First[Random.Range(0, First.Length)];
        objectQueue.Enqueue(placeholder);
        GenerateNewPiece();
        }
        gameready = true;
       
    }

    // Update is called once per frame
    void Update()
    {	//updates level components, searches for level parts, controls difficulty
        if(gameready){
        playerLocationX = Player.position.x;
        // At most one piece is added and one removed per frame. Abs means distance counts on
        // either side of the player.
        if (Mathf.Abs(playerLocationX - levelModules[levelModules.Count - 1].position.x) < DistanceToLast && generateReady == true){//generates non generated asap
            generateReady = false;
            GenerateNewPiece();
        }
        if (Mathf.Abs(playerLocationX - levelModules[0].position.x)>DistanceToFirst && removeReady == true){//destroyes non in use asap
            removeReady = false;
            RemoveFirstPiece();
        }
        // Below x 200 the difficulty is left as it was, so it does not drop back when the player
        // moves left again.
        if (!OnlyFirstArray)	{
        	if (playerLocationX > 200 && playerLocationX<500)//while playing day 1 levels
            	difficulty = 1;
        	else if(playerLocationX >= 500)//day 2 and more levels
        		difficulty = 2;
        	}
      }
    }


    void RemoveFirstPiece()
    {	//first generated piece is destroyed and equilized from array and rdy to generate new piece is set to true for new decision 
        Transform firstPiece = levelModules[0];
        Destroy(firstPiece.gameObject);
        levelModules.RemoveAt(0);
        removeReady = true;
    }

    void GenerateNewPiece()
    {	
        // Spacing is half this piece's width plus half the next one's; for example, widths 20 and
        // 10 put the next centre 15 further on. Both need a renderer.
        Transform piece = (Transform)Instantiate(objectQueue.Dequeue());//check next piece with queue and minus its half of x position from prev piece 
        float dist = (piece.renderer.bounds.size.x + objectQueue.Peek().renderer.bounds.size.x) / 2;
        piece.localPosition = nextPosition;
        nextPosition.x += dist;//keep start position and move part accordingly to new platforms length
        levelModules.Add(piece);
        if (OnlyFirstArray == false)
        {
            switch (difficulty){
                case 0: // day 1 
                    // Random.Range with ints excludes the maximum, giving 1 to 100. Day 1: 79%
                    // First, 15% Second, 6% Third.
                    randomValue = Random.Range(1, 101);
                    if (randomValue < 80){
                        placeholder = First[Random.Range(0, First.Length)];
                        newPiece(placeholder);
                    }
                    else if (randomValue < 95){
                        placeholder = Second[Random.Range(0, Second.Length)];
                        newPiece(placeholder);
                    }
                    else{
                        placeholder = Third[Random.Range(0, Third.Length)];
                        newPiece(placeholder);
                    }
                    objectQueue.Enqueue(placeholder);
                    break;
                case 1://day 2 
                    // Day 2: 14% First, 65% Second, 21% Third.
                    randomValue = Random.Range(1, 101);
                    if (randomValue < 15){
                        placeholder = First[Random.Range(0, First.Length)];
                        newPiece(placeholder);
                    }
                    else if (randomValue < 80){
                        placeholder = Second[Random.Range(0, Second.Length)];
                        newPiece(placeholder);
                    }
                    else{
                        placeholder = Third[Random.Range(0, Third.Length)];
                        newPiece(placeholder);
                    }
                    objectQueue.Enqueue(placeholder);
                    break;
                case 2://day 3 and beyond
                    // Day 3 and beyond: 4% First, 10% Second, 86% Third.
                    randomValue = Random.Range(1, 101);
                    if (randomValue < 5){
                        placeholder = First[Random.Range(0, First.Length)];
                        newPiece(placeholder);
                    }
                    else if (randomValue < 15){
                        placeholder = Second[Random.Range(0, Second.Length)];
                        newPiece(placeholder);
                    }
                    else{
                        placeholder = Third[Random.Range(0, Third.Length)];
                        newPiece(placeholder);
                    }
                    objectQueue.Enqueue(placeholder);
                    break;            
        }
        generateReady = true;
    	}
        else{//while in tutorial takes random of the first available level pieces
            placeholder = First[Random.Range(0, First.Length)];
            newPiece(placeholder);
            objectQueue.Enqueue(placeholder);
            generateReady = true;
        }
    }

    /// <summary>
    /// Collectible states are set on the referenced transform, not on a spawned copy, so they carry
    /// into copies made from it later. The scan checks direct children that have no children, and
    /// the children of those that do, two levels deep.
    /// </summary>
    Transform newPiece(Transform result)
    {	//creates x amount of berries and chilies to be active at a time according to random value
        foreach (Transform part in result){
            if (part.childCount < 1){
                if (part.tag == "Berry")
                {
                    part.GetComponent<BoxCollider2D>().enabled = false;
                    part.GetComponent<SpriteRenderer>().enabled = false;

                    berryList.Add(part);
                }
                else if (part.tag == "Chili")
                {
                    chiliList.Add(part);
                    part.GetComponent<BoxCollider2D>().enabled = false;
                    part.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
            else{
                foreach (Transform child in part){
                    if (child.tag == "Berry")
                    {
                        child.GetComponent<BoxCollider2D>().enabled = false;
                        child.GetComponent<SpriteRenderer>().enabled = false;
                        berryList.Add(child);
                    }
                    else if (child.tag == "Chili"){
                        child.GetComponent<BoxCollider2D>().enabled = false;
                        child.GetComponent<SpriteRenderer>().enabled = false;
                        chiliList.Add(child);
                    }
                }
            }
        }
        if (OnlyFirstArray==false){
        // The integer maximum is excluded: with n berries, 1 to n-1 are shown, for example 1 to 4
        // of 5. The piece needs at least one berry.
        int berryLimit = Random.Range(1, berryList.Count);//x amounts of berries
        for(int i = 0; i < berryLimit; i++){
            int temp = Random.Range(0, berryList.Count);
            berriesToActivate.Add(berryList[temp]);
            berryList.RemoveAt(temp);            
        	}
        //creation of chilies and enabling their physical properties via colliders
        int chiliTemp = Random.Range(1, 100);
        if (chiliTemp < 70){
            int doubleChances = Random.Range(1, 100);
            if(doubleChances<50){
                int chiliplacement = Random.Range(0, chiliList.Count);
                chiliesToActivate.Add(chiliList[chiliplacement]);
                chiliList.RemoveAt(chiliplacement);
                chiliplacement = Random.Range(0, chiliList.Count);
                chiliesToActivate.Add(chiliList[chiliplacement]);
            }
            else{
                int chiliplacement = Random.Range(0, chiliList.Count);
                chiliesToActivate.Add(chiliList[chiliplacement]);
            }        
    }
        foreach (Transform chili in chiliesToActivate)
        {
            // GetType matches only the exact type of the first collider or renderer, so a subclass
            // is not switched on.
            if (chili.collider2D.GetType() == typeof(BoxCollider2D))
            {
                chili.GetComponent<BoxCollider2D>().isTrigger = true;
                chili.GetComponent<BoxCollider2D>().enabled = true;
            }
            if (chili.renderer.GetType() == typeof(SpriteRenderer))
            {
                chili.GetComponent<SpriteRenderer>().enabled = true;
            }
        }	//creation of berries and enabling their physical properties via colliders
        foreach (Transform berry in berriesToActivate)
        {
            if (berry.renderer.GetType() == typeof(SpriteRenderer))
            {
                berry.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (berry.collider2D.GetType() == typeof(BoxCollider2D))
            {
                berry.GetComponent<BoxCollider2D>().enabled = true;
                berry.GetComponent<BoxCollider2D>().isTrigger = true;
            }
            
        }
        }
        // The lists are reused fields and are emptied so the next piece starts clean.
        berryList.Clear();//these elements are used once and update every time before new use
        berriesToActivate.Clear();
        chiliList.Clear();
        chiliesToActivate.Clear();

        return result;
    }
}
