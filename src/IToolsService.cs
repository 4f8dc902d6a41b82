/*
 * Finds the kitchen's tools.
 */
using System.Collections.Generic;

/// <summary>
/// Registers and unregisters non-zero tools, looks tools up by ID or by type, and gets movable
/// tools by global ID.
/// </summary>
public interface IToolsService
{
    void RegisterNonZeroTool(Tool t);

    void UnRegisterNonZeroTool(Tool t);

    Tool GetNonZeroTool(int id, bool useFind = false);

    T FindTool<T>(int id) where T : Tool;

    List<T> FindTools<T>() where T : Tool;

    MovableTool GetMovableTool(int globalID);
}
