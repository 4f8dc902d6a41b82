/*
 * Checks the pathfinding grid that builds its nodes from tagged box colliders, and the heap that
 * orders nodes by F cost. Each grid case resets the game, places walkable and unwalkable boxes,
 * then reads nodes back by world point. It checks walkability, penalties, neighbour counts and the
 * nearest walkable node. The heap case adds six nodes, lowers one cost and expects them to come
 * out in ascending F cost.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GridTests
{
	/// <summary>
	/// Creates a bare object whose tag also serves as its name; the grid is expected to sort the
	/// surfaces it finds by this tag.
	/// </summary>
	private static void Box(string tag, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(tag) { tag = tag };
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = size;
	}

	[Fact]
	public void GridClassifiesNodesByRayCastsAndBlursPenalties()
	{
		TestGame.Reset();
		Box("A*Walkable", new Vector3(-4.5f, -0.5f, 0f), new Vector3(2f, 1f, 10f));
		Box("A*Walkable", new Vector3(3f, -0.5f, 0f), new Vector3(11f, 1f, 10f));
		Box("A*Unwalkable", new Vector3(-3f, 0.5f, 0f), new Vector3(1f, 1f, 1f));

		Grid grid = Grid.Me;

		// The grid is expected to be 70 by 50 nodes, so MaxSize is their product, 3500.
		Assert.Equal(70 * 50, grid.MaxSize);
		Node obstacle = grid.GetNodeFromWorldPoint(new Vector3(-3f, 0f, 0f));
		Assert.False(obstacle.IsWalkable);
		Node open = grid.GetNodeFromWorldPoint(new Vector3(6f, 0f, 3f));
		Assert.True(open.IsWalkable);
		Assert.Equal(10, open.Penalty);
		// A point 0.7 units from the obstacle's centre is expected to carry more than the
		// open-ground penalty of 10, so the blur spreads cost outward from the unwalkable box.
		Assert.True(grid.GetNodeFromWorldPoint(new Vector3(-2.3f, 0f, 0f)).Penalty > 10);
		// x = 20 lies beyond the grid, so the lookup gives null instead of an edge node.
		Assert.Null(grid.GetNodeFromWorldPoint(new Vector3(20f, 0f, 0f)));

		Node corner = grid.GetNodeFromWorldPoint(new Vector3(-5.5f, 0f, -5f));
		// A corner node has only 3 of its 8 surrounding cells inside the grid. An inner node has
		// all 8, and radius 2 gives a 5 by 5 square minus the centre, which is 24.
		Assert.Equal(3, grid.GetNeighbours(corner).Count);
		Assert.Equal(8, grid.GetNeighbours(open).Count);
		Assert.Equal(24, grid.GetNeighbours(open, 2).Count);

		Node closest = grid.GetClosetNodeFromNode(open, obstacle, 1);
		Assert.True(closest.IsWalkable);
		// The chosen node is checked against a brute-force minimum distance over the walkable
		// nodes within 3 cells of the obstacle.
		Assert.Equal(grid.GetNeighbours(obstacle, 3).Where(n => n.IsWalkable).Min(n => n.GetDistance(obstacle)), closest.GetDistance(obstacle));
	}

	[Fact]
	public void PizzaGridLiftsNodesOntoTheSurfaceAndBlocksUnwalkableHits()
	{
		TestGame.Reset();
		Box("A*Walkable", new Vector3(-3f, 0.5f, 0f), new Vector3(5f, 1f, 10f));
		Box("A*Unwalkable", new Vector3(-4f, -1f, 0f), new Vector3(1f, 1f, 1f));

		Grid grid = new GameObject("PizzaGrid").AddComponent<PizzaGrid>();
		Assert.Same(grid, Grid.Me);

		Node onTable = grid.GetNodeFromWorldPoint(new Vector3(-2f, 0f, 2f));
		Assert.True(onTable.IsWalkable);
		Assert.Equal(1.1f, onTable.WorldPosition.y, 3);
		Assert.False(grid.GetNodeFromWorldPoint(new Vector3(-4f, 0f, 0f)).IsWalkable);
		Node offTable = grid.GetNodeFromWorldPoint(new Vector3(5f, 0f, 0f));
		Assert.False(offTable.IsWalkable);
		Assert.Equal(0f, offTable.WorldPosition.y);
	}

	[Fact]
	public void HeapKeepsTheLowestFCostNodeFirst()
	{
		Node[] nodes = Enumerable.Range(0, 6).Select(i => new Node(true, Vector3.zero, i, 0, 0)).ToArray();
		int[] fCosts = { 50, 30, 70, 10, 40, 30 };
		Heap<Node> heap = new Heap<Node>(nodes.Length);
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i].GCost = fCosts[i];
			// Taking F as G plus H, the costs become 55, 35, 75, 15, 45 and 30. Node 5's zero H
			// keeps it apart from node 1, so no two costs tie.
			nodes[i].HCost = i == 5 ? 0 : 5;
			heap.Add(nodes[i]);
		}
		Assert.True(heap.Contains(nodes[2]));

		nodes[2].GCost = 1;
		// Update must follow the cost change so the node can sift up. Node 2 drops from 75 to 6
		// and should then come out first.
		heap.Update(nodes[2]);

		Assert.Same(nodes[2], heap.RemoveFirst());
		Assert.Same(nodes[3], heap.RemoveFirst());
		Assert.Same(nodes[5], heap.RemoveFirst());
		Assert.Same(nodes[1], heap.RemoveFirst());
		Assert.Same(nodes[4], heap.RemoveFirst());
		Assert.Same(nodes[0], heap.RemoveFirst());
		Assert.Equal(0, heap.Count);
	}
}
