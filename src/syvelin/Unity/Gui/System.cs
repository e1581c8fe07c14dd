/*
 * Static entry point of the 3d gui that holds one shared skin, orthogonal camera and selection
 * manager for all widgets. Init builds them and must come first; Term destroys the camera object
 * and drops the references. Widgets are plain GameObjects on layer 8 with a widget component
 * added, and the selection manager only picks objects whose layer is in its mask. ShowLayerPopUp
 * moves one widget to layer 9 and narrows the mask to it, and HideLayerPopUp moves it back and
 * restores the mask; ShowMessageBox uses this to make a modal box.
 */
using UnityEngine;

namespace syvelin.Unity.Gui
{
	//
	//  Entry of the 3d gui: skin, orthogonal camera, selection, layers and the widget factories
	//
	public static class System
	{
		/// <summary>
		/// Unity layer indexes; masks are built as 1 &lt;&lt; id, so 256 selects the main layer and
		/// 512 the pop-up layer.
		/// </summary>
		public const int mainLayerID = 8;
		public const int popUpLayerID = 9;

		private static MonoBehaviour					m_behaviour;
		private static syvelinIGui3dSkinPro				m_skin;
		private static syvelinGui3dOrthogonalCamera		m_mainCamera;
		private static syvelinSelectionManager			m_selectionManager;
		/// <summary>
		/// Only the latest pop-up is tracked; showing a second one leaves the first on the pop-up
		/// layer.
		/// </summary>
		private static syvelinIGui3dBaseController		m_popUp;

		public static MonoBehaviour behaviour { get { return m_behaviour; } }

		public static syvelinIGui3dSkinPro skin { get { return m_skin; } }

		public static syvelinGui3dOrthogonalCamera mainCamera { get { return m_mainCamera; } }

		public static syvelinSelectionManager selectionManager { get { return m_selectionManager; } }

		/// <summary>
		/// Must run before any other member, since the camera, selection manager and skin used
		/// elsewhere are created here.
		/// </summary>
		public static void Init(MonoBehaviour behaviour, int frameRate, bool bTouch, syvelinEGui3dSkinPro eSkin)
		{
			m_behaviour = behaviour;
			// bTouch false forces desktop input.
			syvelinSystem.forceDesktopInput = !bTouch;
			// Added only once, so a second Init on the same object does not stack components.
			if (behaviour.gameObject.GetComponent<syvelinSystem>() == null)
			{
				behaviour.gameObject.AddComponent<syvelinSystem>();
			}
			syvelinSystem.frameRate = frameRate;
			m_skin = new syvelinGui3dSkinPro(eSkin);

			GameObject _camera = new GameObject("mainCamera");
			_camera.tag = "MainCamera";
			m_mainCamera = _camera.AddComponent<syvelinGui3dOrthogonalCamera>();
			m_selectionManager = _camera.AddComponent<syvelinSelectionManager>();
			// Picking goes through the orthogonal camera's own camera, and at first only objects
			// on the main layer can be selected.
			m_selectionManager.syvelinCamera = m_mainCamera.syvelinCamera;
			m_selectionManager.layerMask = 1 << mainLayerID;
		}

		public static void Term()
		{
			// Destroying the camera object also removes the selection manager on it; the skin,
			// behaviour and syvelinSystem component remain.
			if (m_mainCamera != null)
			{
				GameObject.Destroy(m_mainCamera.gameObject);
			}
			m_mainCamera = null;
			m_selectionManager = null;
			m_popUp = null;
		}

		public static GameObject CreateObject()
		{
			// Every widget made from here starts on the main layer, so it can be picked until a
			// pop-up takes the input.
			GameObject _object = new GameObject();
			_object.layer = mainLayerID;
			return _object;
		}

		public static syvelinIGui3dButtonProController CreateButton()
		{
			// Made through syvelinGui3dSystem rather than CreateObject, so its layer and name are
			// set there.
			return syvelinGui3dSystem.Create3dButtonPro().syvelinController;
		}

		// only the pop-up layer takes the input until HideLayerPopUp
		public static void ShowLayerPopUp(syvelinIGui3dBaseController popUp)
		{
			m_popUp = popUp;
			popUp.item.layer = popUpLayerID;
			m_selectionManager.layerMask = 1 << popUpLayerID;
		}

		public static void HideLayerPopUp()
		{
			// Skips restoring the layer when the pop-up's object has been destroyed; the mask
			// returns to the main layer in every case.
			if (m_popUp != null && m_popUp.item.gameObject != null)
			{
				m_popUp.item.layer = mainLayerID;
			}
			m_popUp = null;
			m_selectionManager.layerMask = 1 << mainLayerID;
		}

		// tab, button matrix, colour
		public static syvelinIGui3dTabProController CreateTab()
		{
			GameObject _object = CreateObject();
			_object.name = "tab";
			return _object.AddComponent<syvelinGui3dTabPro>().syvelinController;
		}

		public static syvelinIGui3dButtonMatrixProController CreateButtonMatrix()
		{
			GameObject _object = CreateObject();
			_object.name = "buttonMatrix";
			return _object.AddComponent<syvelinGui3dButtonMatrixPro>().syvelinController;
		}

		public static syvelinIGui3dColorProController CreateColor()
		{
			GameObject _object = CreateObject();
			_object.name = "color";
			return _object.AddComponent<syvelinGui3dColorPro>().syvelinController;
		}

		// login, text, message box, resize
		public static syvelinIGui3dLoginProController CreateLogin()
		{
			GameObject _object = CreateObject();
			_object.name = "login";
			return _object.AddComponent<syvelinGui3dLoginPro>().syvelinController;
		}

		public static syvelinIGui3dTextProController CreateText()
		{
			GameObject _object = CreateObject();
			_object.name = "text";
			return _object.AddComponent<syvelinGui3dTextPro>().syvelinController;
		}

		public static syvelinIGui3dMessageBoxProController CreateMessageBox()
		{
			GameObject _object = CreateObject();
			_object.name = "messageBox";
			return _object.AddComponent<syvelinGui3dMessageBoxPro>().syvelinController;
		}

		// a message box with an OK button on the pop-up layer, destroyed by its button
		public static syvelinIGui3dMessageBoxProController ShowMessageBox(string message)
		{
			syvelinIGui3dMessageBoxProController _messageBox = CreateMessageBox();
			_messageBox.message = message;
			// Order matters: the text is set before FitToText sizes the box to it, and only then
			// is the box centred and updated.
			_messageBox.SetButtons(true, "OK");
			_messageBox.FitToText();
			_messageBox.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
			_messageBox.Update();
			_messageBox.onButtonCallback = (sender) =>
			{
				// Input returns to the main layer before the box is destroyed, while its object
				// can still be reached.
				HideLayerPopUp();
				GameObject.Destroy(sender.item.gameObject);
			};
			ShowLayerPopUp(_messageBox);
			return _messageBox;
		}

		public static syvelinIGui3dResizeProController CreateResize()
		{
			GameObject _object = CreateObject();
			_object.name = "resize";
			return _object.AddComponent<syvelinGui3dResizePro>().syvelinController;
		}

		// days, numeric pad, event, event summary, line border, timer, year calendar, year timer calendar (and a button on a widget)
		/// <summary>
		/// A button laid on a widget: a child of its item, zHeight in front of it
		/// </summary>
		public static syvelinIGui3dButtonProController CreateButton(syvelinIGui3dItem parent, string label, float zHeight)
		{
			// Placed at x and y zero of the parent's origin, offset only along z.
			syvelinIGui3dButtonProController _button = CreateButton();
			_button.label = label;
			_button.item.transform.parent = parent.transform;
			_button.item.transform.localPosition = new Vector3(0f, 0f, zHeight);
			return _button;
		}

		/// <summary>
		/// These one-line factories leave the object unnamed, unlike tab, colour, login and the
		/// other named widgets.
		/// </summary>
		public static syvelinIGui3dDaysProController CreateDays() { return CreateObject().AddComponent<syvelinGui3dDaysPro>().syvelinController; }

		public static syvelinIGui3dNumericPadProController CreateNumbericPad() { return CreateObject().AddComponent<syvelinGui3dNumericPadPro>().syvelinController; }

		public static syvelinIGui3dEventProController CreateEvent() { return CreateObject().AddComponent<syvelinGui3dEventPro>().syvelinController; }

		public static syvelinIGui3dEventSummaryProController CreateEventSummary() { return CreateObject().AddComponent<syvelinGui3dEventSummaryPro>().syvelinController; }

		public static syvelinIGui3dLineBorderProController CreateLineBorder() { return CreateObject().AddComponent<syvelinGui3dLineBorderPro>().syvelinController; }

		public static syvelinIGui3dTimerProController CreateTimer() { return CreateObject().AddComponent<syvelinGui3dTimerPro>().syvelinController; }

		public static syvelinIGui3dYearCalendarProController CreateYearCalendar() { return CreateObject().AddComponent<syvelinGui3dYearCalendarPro>().syvelinController; }

		public static syvelinIGui3dYearTimerCalendarProController CreateYearTimerCalendar() { return CreateObject().AddComponent<syvelinGui3dYearTimerCalendarPro>().syvelinController; }

		// list, scroll bar, slider, image, loader, drop-down, title bar, window
		public static syvelinIGui3dListProController CreateList()
		{
			// Like the one-liners above, this makes an unnamed object on the main layer.
			return CreateObject().AddComponent<syvelinGui3dListPro>().syvelinController;
		}

		public static syvelinIGui3dScrollBarProController CreateScrollBar()
		{
			return CreateObject().AddComponent<syvelinGui3dScrollBarPro>().syvelinController;
		}

		public static syvelinIGui3dSliderProController CreateSlider()
		{
			return CreateObject().AddComponent<syvelinGui3dSliderPro>().syvelinController;
		}

		public static syvelinIGui3dImageProController CreateImage()
		{
			return CreateObject().AddComponent<syvelinGui3dImagePro>().syvelinController;
		}

		public static syvelinIGui3dLoaderProController CreateLoader()
		{
			return CreateObject().AddComponent<syvelinGui3dLoaderPro>().syvelinController;
		}

		public static syvelinIGui3dTitleBarProController CreateTitleBar()
		{
			return CreateObject().AddComponent<syvelinGui3dTitleBarPro>().syvelinController;
		}

		public static syvelinIGui3dWindowProController CreateWindow()
		{
			return CreateObject().AddComponent<syvelinGui3dWindowPro>().syvelinController;
		}

		public static syvelinIGui3dDropDownProController CreateDropDown()
		{
			return CreateObject().AddComponent<syvelinGui3dDropDownPro>().syvelinController;
		}
	}
}
