/*
 * Holds a workflow item and its walk-through mode as event data, set once by the constructor and
 * only read afterwards.
 */
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Events
{
  public class WorkFlowItemChangedEventArgs : IWorkFlowItemChangedEventArgs
  {
    private IWorkFlowItem _item = null;
    private WalkThroughMode _mode = WalkThroughMode.Init;
    /// <summary>
    /// Both values are stored as given, with no null check on the item.
    /// </summary>
    public WorkFlowItemChangedEventArgs(IWorkFlowItem item, WalkThroughMode mode)
    {
      _item = item;
      _mode = mode;
    }
    public IWorkFlowItem Item
    {
      get
      {
        return _item;
      }
    }
    public WalkThroughMode Mode
    {
      get
      {
        return _mode;
      }
    }
  }
}
