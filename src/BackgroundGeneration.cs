/*
 * Streams three parallel background layers along x as the player advances. Each frame, Update
 * places at most one new copy per layer while that layer has fewer than 20 live copies. It then
 * removes at most one oldest copy per layer once the player is more than 300 units past that
 * layer's trailing edge. Each layer keeps its own counter, next start position, spacing and list
 * of live copies, and all three layers read the player x stored in FixedUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundGeneration : MonoBehaviour {

	public Transform layerOne;
	public Transform layerTwo;
	public Transform layerThree;

    /// <summary>
    /// Start fills each queue with three references to the same template, and every placement
    /// dequeues one and enqueues one, so Peek never finds an empty queue.
    /// </summary>
    Queue<Transform> lOneQueue = new Queue<Transform>();
    Queue<Transform> lTwoQueue = new Queue<Transform>();
    Queue<Transform> lThreeQueue = new Queue<Transform>();

    public Vector3 layerOneStart;
    private int activeFirstParts;
    private Vector3 nextFirstPosition;
    private List<GameObject> FirstModules = new List<GameObject>();
    public Vector3 layerTwoStart;
    private int activeSecondParts;
    private Vector3 nextSecondPosition;
    private List<GameObject> SecondModules = new List<GameObject>();
    public Vector3 layerThreeStart;
    private int activeThirdParts;
    private Vector3 nextThirdPosition;
    private List<GameObject> ThirdModules = new List<GameObject>();

    bool startlevel;

    float distanceOne;
    float distanceTwo;
    float distanceThree;

    float playerLocationX;
    /// <summary>
    /// The trailing edges start at 0 and move forward only by the layer's most recent spacing each
    /// time a copy is removed.
    /// </summary>
    float mapEdge;
    float mapEdgeTwo;
    float mapEdgeThree;

    void Start()
	{				
		for (int i = 0; i < 3; i++)
		{
		    lOneQueue.Enqueue(layerOne);
		    lTwoQueue.Enqueue(layerTwo);
		    lThreeQueue.Enqueue(layerThree);
		}
	    startlevel = true;
	}

    void GenerateFirstLayer()
    {
        if (startlevel && activeFirstParts < 20)
        {
            var tempGO = (Instantiate(lOneQueue.Dequeue(), layerOneStart, Quaternion.identity));
            FirstModules.Add(tempGO.gameObject);

            // The spacing is half the placed copy's width plus half the next template's width, so
            // neighbours touch edge to edge; for two copies 20 wide it is (20 + 20) / 2 = 20.
            distanceOne = (tempGO.renderer.bounds.size.x + lOneQueue.Peek().renderer.bounds.size.x)/2;
            layerOneStart.x += distanceOne;

            // Transform is a reference type, so layerClone is the layerOne template itself, and
            // this line moves the template to the new start before it goes back into the queue.
            Transform layerClone = layerOne;
            layerClone.localPosition = layerOneStart;
            lOneQueue.Enqueue(layerClone);
            activeFirstParts++;
        }
    }
    void GenerateSecondLayer()
    {
        if (startlevel && activeSecondParts < 20)
        {
            var tempGO = (Instantiate(lTwoQueue.Dequeue(), layerTwoStart, Quaternion.identity));
            SecondModules.Add(tempGO.gameObject);

            distanceTwo = (tempGO.renderer.bounds.size.x + lTwoQueue.Peek().renderer.bounds.size.x) / 2;
            layerTwoStart.x += distanceTwo;

            Transform layerClone = layerTwo;
            layerClone.localPosition = layerTwoStart;
            lTwoQueue.Enqueue(layerClone);
            activeSecondParts++;
        }
    }
    void GenerateThirdLayer()
    {
        if (startlevel && activeThirdParts < 20)
        {
            var tempGO = (Instantiate(lThreeQueue.Dequeue(), layerThreeStart, Quaternion.identity));
            ThirdModules.Add(tempGO.gameObject);

            distanceThree = (tempGO.renderer.bounds.size.x + lThreeQueue.Peek().renderer.bounds.size.x) / 2;
            layerThreeStart.x += distanceThree;

            Transform layerClone = layerThree;
            layerClone.localPosition = layerThreeStart;
            lThreeQueue.Enqueue(layerClone);
            activeThirdParts++;
        }
    }

    private void deleteFirstLayerPiece()
    {
        // For example, with the edge at 0 a player at x 310 removes the oldest copy and moves the
        // edge to 0 + distanceOne.
        if (playerLocationX - mapEdge > 300)
        {
            activeFirstParts -= 1;
            mapEdge += distanceOne;
            var oldClone = FirstModules[0];
            FirstModules.RemoveAt(0);            
            Destroy(oldClone);

        }
    }

    private void deleteSecondLayerPiece()
    {
        if (playerLocationX - mapEdgeTwo > 300)
        {
            activeSecondParts -= 1;
            mapEdgeTwo += distanceTwo;
            var oldClone = SecondModules[0];
            SecondModules.RemoveAt(0);
            Destroy(oldClone);

        }
    }

    private void deleteThirdLayerPiece()
    {
        if (playerLocationX - mapEdgeThree > 300)
        {
            activeThirdParts -= 1;
            mapEdgeThree += distanceThree;
            var oldClone = ThirdModules[0];
            ThirdModules.RemoveAt(0);
            Destroy(oldClone);
        }
    }

    void Update()
    {
        GenerateFirstLayer();
        GenerateSecondLayer();
        GenerateThirdLayer();

        deleteFirstLayerPiece();
        deleteSecondLayerPiece();
        deleteThirdLayerPiece();
    }

    void FixedUpdate()
    {
        // Looks up the Player-tagged object on every physics step.
        playerLocationX = GameObject.FindGameObjectWithTag("Player").transform.position.x;
    }
    
}
