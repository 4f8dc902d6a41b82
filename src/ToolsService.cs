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
	private List<Tool> nonZeroTools { get; set; }

	public bool Initialized { get; private set; }

	public ToolsService()
	{
		nonZeroTools = new List<Tool>();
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
		nonZeroTools.Clear();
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
			nonZeroTools.Add(t);
		}
	}

	public void UnRegisterNonZeroTool(Tool t)
	{
		if (t.id != 0 && nonZeroTools.Any((Tool data) => data.id == t.id))
		{
			nonZeroTools.Remove(t);
		}
	}

	/// <summary>
	/// Returns the first registered tool with this id whose IsBusy is false, or null when every
	/// match is busy or none exists.
	/// </summary>
	public Tool GetNonZeroTool(int id, bool useFind = false)
	{
		return nonZeroTools.FirstOrDefault((Tool f) => f.id == id && !f.IsBusy);
	}

	/// <summary>
	/// Unlike GetNonZeroTool, this ignores IsBusy and returns the first tool with a matching id
	/// that is also of type T, or null.
	/// </summary>
	public T FindTool<T>(int id) where T : Tool
	{
		foreach (Tool nonZeroTool in nonZeroTools)
		{
			if (nonZeroTool.id == id && nonZeroTool is T result)
			{
				return result;
			}
		}
		return null;
	}

	public List<T> FindTools<T>() where T : Tool
	{
		List<T> list = new List<T>();
		foreach (Tool nonZeroTool in nonZeroTools)
		{
			if (nonZeroTool is T item)
			{
				list.Add(item);
			}
		}
		return list;
	}

	public MovableTool GetMovableTool(int globalID)
	{
		for (int i = 0; i < nonZeroTools.Count; i++)
		{
			if (nonZeroTools[i] is MovableTool && (nonZeroTools[i] as MovableTool).GlobalId == globalID)
			{
				return nonZeroTools[i] as MovableTool;
			}
		}
		return null;
	}
}
