using UnityEngine;

/// <summary>
/// Groups the elements below it: they are shown, hidden, moved and laid out with it, and one of
/// them can be the selected one. A ContainerListener hears about selection changes and about
/// the contents being shown or hidden.
/// </summary>
[AddComponentMenu("SimpleGUI/SimpleGUIContainer")]
public class SimpleGUIContainer : SimpleGUIElement
{
	protected ContainerListener containerListener;
	
	/// <summary>
	/// Index of the selected child element; -1 when none is.
	/// </summary>
	protected int selectedIndex = -1;
	
	public override void init()
	{
		if (initialized)
		{
			return;
		}
		
		base.init();
		SimpleGUI.instance.addElement(this, false);
	}
	
	public override bool isContainer()
	{
		return true;
	}
	
	public void setContainerListener(ContainerListener l)
	{
		containerListener = l;
	}
	
	/// <summary>
	/// Selects the child element at index; -1 deselects all.
	/// </summary>
	public void setSelection(int index)
	{
		selectedIndex = index;
		
		if (containerListener != null)
		{
			containerListener.selectionChanged(this);
		}
	}
	
	/// <summary>
	/// Selects child; with triggerSelect a button child also acts as if pressed.
	/// </summary>
	public void setActiveChild(SimpleGUIElement child, bool triggerSelect)
	{
		setSelection(getChildren().IndexOf(child));
		
		if (triggerSelect && child is SimpleButton)
		{
			((SimpleButton)child).simulatePress();
		}
	}
	
	public override void show(bool immediate)
	{
		if (containerListener != null)
		{
			containerListener.preShowContents(this);
		}
		
		base.show(immediate);
		
		if (containerListener != null)
		{
			containerListener.postShowContents(this);
		}
	}
	
	public override void hide(bool immediate)
	{
		if (containerListener != null)
		{
			containerListener.preHideContents(this);
		}
		
		base.hide(immediate);
	}
}
