/*
 * Keeps a list of registered tools whose id is nonzero and answers lookups on it by id, by type,
 * or by the global id of movable tools. Initialize and Deinitialize only set the Initialized flag.
 * The list is emptied only in HandleLeavingKitchenGame, so registrations stay until the player
 * leaves the kitchen game.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ToolsService : IToolsService, IKitchenService, Initialization.IInitializable
{
	/// <summary>
	/// Tools with id 0 are never stored. Duplicates are not checked, so registering the same tool
	/// twice stores it twice.
	/// </summary>
	private List<Tool> nonZeroSpawnPoints { get; set; }

	public bool Initialized { get; private set; }

	public ToolsService()
	{
		nonZeroSpawnPoints = new List<Tool>();
	}

	public void Initialize(Action initialized)
	{
		Initialized = true;
		initialized?.Invoke();
	}

	public void Deinitialize()
	{
		Initialized = false;
	}

	public void HandleLeavingKitchenGame()
	{
		nonZeroSpawnPoints.Clear();
	}

	public void HandleKitchenSceneLoaded()
	{
	}

	public void HandleKitchenSceneShown()
	{
	}

	public void RegisterNonZeroTool(Tool t)
	{
		if (t.id != 0)
		{
			nonZeroSpawnPoints.Add(t);
		}
	}

	public void UnRegisterNonZeroTool(Tool t)
	{
		if (t.id != 0 && nonZeroSpawnPoints.Any((Tool data) => data.id == t.id))
		{
			nonZeroSpawnPoints.Remove(t);
		}
	}

	/// <summary>
	/// Returns the first registered tool with this id whose IsBusy is false, or null when every
	/// match is busy or none exists.
	/// </summary>
	public Tool GetNonZeroTool(int id, bool useFind = false)
	{
		return nonZeroSpawnPoints.FirstOrDefault((Tool f) => f.id == id && !f.IsBusy);
	}

	/// <summary>
	/// Unlike GetNonZeroTool, this ignores IsBusy and returns the first tool with a matching id
	/// that is also of type T, or null.
	/// </summary>
	public T FindTool<T>(int id) where T : Tool
	{
		foreach (Tool nonZeroSpawnPoint in nonZeroSpawnPoints)
		{
			if (nonZeroSpawnPoint.id == id && nonZeroSpawnPoint is T result)
			{
				return result;
			}
		}
		return null;
	}

	public List<T> FindTools<T>() where T : Tool
	{
		List<T> list = new List<T>();
		foreach (Tool nonZeroSpawnPoint in nonZeroSpawnPoints)
		{
			if (nonZeroSpawnPoint is T item)
			{
				list.Add(item);
			}
		}
		return list;
	}

	public MovableTool GetMovableTool(int globalID)
	{
		for (int i = 0; i < nonZeroSpawnPoints.Count; i++)
		{
			if (nonZeroSpawnPoints[i] is MovableTool && (nonZeroSpawnPoints[i] as MovableTool).GlobalId == globalID)
			{
				return nonZeroSpawnPoints[i] as MovableTool;
			}
		}
		return null;
	}
}
