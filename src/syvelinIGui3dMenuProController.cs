/*
 * Declares a menu controller that holds base-controller items and exposes a read-only title bar
 * and scroll bar. Item size is given either as a float or as a pixel int. The two BestFit methods
 * size the menu from an item count or from a height.
 */
using UnityEngine;

public interface syvelinIGui3dMenuProController : syvelinIGui3dBaseController
{
    string label { get; set; }

    float itemHeight { get; set; }
    int itemPixelHeight { get; set; }
    bool horizontal { get; set; }
    int itemsCount { get; }
    syvelinIGui3dTitleBarProController titleBar { get; }
    syvelinIGui3dScrollBarProController scrollBar { get; }

    void CreateViewPort();
    void DestroyViewPort();

    void AddItem(syvelinIGui3dBaseController oItem);
    void RemoveAllItems();

    void BestFitFromCount(int count);
    void BestFitFromHeight(float height);

    void Update();

    //
    //  Events
    //
    syvelinGui3dListProEvenSelectionChanged onSelectionChangedCallback { get; set; }
}
