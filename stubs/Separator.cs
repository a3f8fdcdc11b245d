// Stands in for the inspector add-on that gives TaskManager's [Separator("…")]: a label in the editor, nothing at run time.
[System.AttributeUsage(System.AttributeTargets.Field)]
public class SeparatorAttribute : System.Attribute { public SeparatorAttribute(string title) { } }
