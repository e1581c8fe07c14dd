/// <summary>
/// Button box with size and spacing settings. Buttons are created and fetched by int id, and one
/// can be selected or all deselected. Layout follows a maximum number of items per row, and
/// callbacks report selections and deselections.
/// </summary>
public interface syvelinIGui3dButtonsBoxController : syvelinIGui3dBaseController
{
	float buttonSize
	{
		get;
		set;
	}

	float spaceBetweenItems
	{
		get;
		set;
	}
	
	UnityEngine.Vector3 bestFitSize
	{
		get;
	}

	int buttonsCount
	{
		get;
	}

	syvelinIGui3dButtonController CreateButton();

	syvelinIGui3dButtonController GetButton(int id);

	syvelinIGui3dButtonController SelectButton(int id);

	syvelinIGui3dButtonController GetSelectButton();

	void DeselectAll();

	float GetBestButtonSize(int maxItemsPerRow);

	void ReorderButtons(int maxItemsPerRow);

	void Update();

	syvelinButtonsBoxSelectCallback onSelectCallback
	{
		get; set;
	}

	syvelinButtonsBoxDeselectCallback onDeselectCallback
	{
		get; set;
	}
};
