/*
 * The pastry syringe, whose attachment may be changed while CanChangeAttachment.
 */
public interface ISyringeTool
{
    bool CanChangeAttachment { get; }
}
