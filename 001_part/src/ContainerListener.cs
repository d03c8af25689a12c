/// <summary>
/// Told by a SimpleGUIContainer when its selection changes and around showing or hiding its
/// contents.
/// </summary>
public interface ContainerListener
{
	void selectionChanged(SimpleGUIContainer container);
	void preShowContents(SimpleGUIContainer container);
	void postShowContents(SimpleGUIContainer container);
	void preHideContents(SimpleGUIContainer container);
}
