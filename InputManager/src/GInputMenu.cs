using UnityEngine;
using com.cytanor.InputManager;

public class GInputMenu : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance and other classes share one open state.
	/// </summary>
	public static bool menuOpened;
	/// <summary>
	/// Set whenever ESC toggles the menu, either way; nothing here resets it.
	/// </summary>
	public static bool menuClosedByKey;
	public static bool allowLockMouse;

	private string currentlyScanningInterface;
	private int currentlyScanningInterfaceIndex;

	private string currentlyChoosingInterface;
	private bool currentlyChoosingInterfaceAlt;
	private int currentlyChoosingInterfaceIndex;

	private float lastTimeEscape;


	//Para posicionarlo (para el menu desplegado, pero cerrado muestra la misma caja solo que de altura igual a solo la fila de titulo)
	public Rect menuPosition = new Rect(10.0f, 10.0f, 360.0f, 400.0f);	//x(lTop), y(lTop), width, height

	public float wholeRowOuterLeftMarginPixels = 8.0f;	//de la izquierda al borde izquierdo del control de la fila
	public float wholeRowOuterTopMarginPixels = 10.0f;	//del (lTop de la) ventana hasta la parte de arriba del control de la fila

	public float headRowHeightPixels = 50.0f;		//altura de los controles de esta fila
	public bool headShowXButton = true;				//boton X cerrar el menu
	public float headXButtonWidthPercentage = 13.0f;
	public float headXButtonMarginLeftPercentage = 1.0f;

	public float bodyRowOuterMarginLeftPixels;
	public float bodyRowHeightPixels = 35.0f;		//altura de los controles de esta/estas fila(s)
	public float bodyRowOuterMarginTopPixels = 5.0f;
	//---
	public float bodyRowInnerTopMarginPixels = 5.0f;
	public float bodyLabelTopMargin = 7f;
	//---
	//1.
	public bool showFirstColumn = true;
	public float firstColumnWidthPercentage = 29f;
	public float firstColumnLeftMarginPercentage = 0.0f;
	//---
	//2.
	public bool showSecondColumn = true;
	public float secondColumnWidthPercentage = 34f;
	public float secondColumnLeftMarginPercentage = 1f;
	//3.
	public bool showThirdColumn = true;
	public float thirdColumnWidthPercentage = 34f;
	public float thirdColumnLeftMarginPercentage = 1f;
	//4.
	public bool showFourthColumn;
	public float fourthColumnWidthPercentage = 22f;
	public float fourthColumnLeftMarginPercentage = 1f;
	//---
	//Aparte para el scroll column
	public bool scrollColumnOutside = true;
	public float scrollColumnOutsideWidthPixels = 6;
	public float scrollColumnOutsideHeadDeltaPixels = -4.0f;
	public float scrollColumnWidthPixels = 16;
	//Y para choices columns
	public float choiceWidthPixels = 22;
	public float choiceButtonsDeltaWidthPixels = -4;	//porque los botones choices aunque se vean del mismo tamaño, el interno del area de clic es más pequeño por culpa del padding
	
	private void OnGUI()
	{
		//Cerramos las scan options si se ha cerrado desde fuera el menu
		if(!GInputManager.scanEnabled) {
			currentlyScanningInterface = null;
		}

		//If the menu is open we want to render it, otherwise we need just to render the head row, so crop it
		Rect r;
		bool opened;
		if(menuOpened) {
			r = new Rect(menuPosition.x, menuPosition.y, menuPosition.width, menuPosition.height);
			renderMenuBegin(r, opened = true);
		} else {
			// Closed, the group is cropped to the head row plus its top and bottom margins: 50 +
			// 10*2 = 70 px with the defaults.
			r = new Rect(menuPosition.x, menuPosition.y, menuPosition.width, headRowHeightPixels+wholeRowOuterTopMarginPixels*2);
			renderMenuBegin(r, opened = false);
		}

		// OnGUI runs several times per frame and GetKeyDown stays true for the whole frame, so the
		// 0.3 s gap keeps one press from toggling more than once. Real time keeps this working
		// while timeScale is 0.
		if(Input.GetKeyDown("escape") && Time.realtimeSinceStartup - lastTimeEscape > 0.3f) {
			Debug.Log("escape");
			// While a scan runs, neither branch applies, so ESC changes no state here.
			if(currentlyChoosingInterface != null) {
				//Se pulsa ESCAPE, si estabamos en los posibles valores volvemos
				currentlyChoosingInterface = null;
				currentlyChoosingInterfaceIndex = 0;
			} else if(currentlyScanningInterface == null) {
				//Si no estabamos en los posibles valores, abrimos o cerramos el menu
				menuOpened = !menuOpened;
				menuClosedByKey = true;
			}
			lastTimeEscape = Time.realtimeSinceStartup;
		}
		
		//1. Pintamos la fila de titulo.
		bool beenPressedX = false;

		// The X button and a title click close only while the list or a choice list is shown,
		// never during a scan.
		bool menuHandleOpenClose = (menuOpened || currentlyChoosingInterface != null) && currentlyScanningInterface == null;
		// The title width leaves room for the outside scroll column, the margins and the X button:
		// 360 - 16 - 16 - 4 - 50.4 = 273.6 px with the defaults.
		Rect rT;
		if(currentlyScanningInterface != null) {
			//En la fila de titulo indicamos que se esta scaneando un input para ser asignado
			rT = new Rect(
				wholeRowOuterLeftMarginPixels,
				wholeRowOuterTopMarginPixels,
				menuPosition.width  - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels*2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - ((!headShowXButton || !menuHandleOpenClose) ? 0 : ((menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage)) / 100.0f)),
				(currentlyScanningInterface == null) ? headRowHeightPixels : headRowHeightPixels
				);
			beenPressedX = renderTitle_menuScanning(rT, "Move/Press any Axis/Button/Key to\nbe assigned to interface " + currentlyScanningInterface + string.Empty, currentlyScanningInterface);
		} else if(currentlyChoosingInterface != null) {
			//En la fila de titulo indicamos que se esta cambiando un input
			rT = new Rect(
				wholeRowOuterLeftMarginPixels,
				wholeRowOuterTopMarginPixels,
				menuPosition.width  - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels*2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - ((!headShowXButton || !menuHandleOpenClose) ? 0 : ((menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage)) / 100.0f)),
				(currentlyScanningInterface == null) ? headRowHeightPixels : headRowHeightPixels
				);
			beenPressedX = renderTitle_menuChoosing(rT, "Pick one of the available options\nto be assigned to interface " + currentlyChoosingInterface + string.Empty, currentlyChoosingInterface);
		} else if(menuOpened) {
			//En la fila de titulo aparece abierto
			rT = new Rect(
				wholeRowOuterLeftMarginPixels,
				wholeRowOuterTopMarginPixels,
				menuPosition.width  - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels*2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - ((!headShowXButton || !menuHandleOpenClose) ? 0 : ((menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage)) / 100.0f)),
				(currentlyScanningInterface == null) ? headRowHeightPixels : headRowHeightPixels
				);
			beenPressedX = renderTitle_menuOpened(rT, "Settings Menu");
		} else {
			//En la fila de titulo aparece cerrado
			rT = new Rect(
				wholeRowOuterLeftMarginPixels,
				wholeRowOuterTopMarginPixels,
				menuPosition.width  - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels*2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - ((!headShowXButton || !menuHandleOpenClose) ? 0 : ((menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage)) / 100.0f)),
				(currentlyScanningInterface == null) ? headRowHeightPixels : headRowHeightPixels
				);
			beenPressedX = renderTitle_menuClosed(rT, "Click here to open Settings Menu"
				+ "\n(or press ESC)"
				);
		}
		// During a scan, help text takes the place of the body list below the title.
		if(currentlyScanningInterface != null) {
			//Debajo de la fila de titulo mostramos la ayuda del scan
			renderTitle_menuScanningHelp(new Rect(
				rT.x,
				rT.y + rT.height + bodyRowOuterMarginTopPixels,
				rT.width,
				menuPosition.height - rT.height - wholeRowOuterTopMarginPixels),
				"Press ESC to return to the previous screen without changes."
				+ "\n\n"
				+ "Please, move or press gently and hold a bit of time the axis, button or key that you want"
				+ " to assign to the action to allow the detector disguise succesfully the input to be binded.", currentlyScanningInterface);
		}
		if(headShowXButton && menuHandleOpenClose) {
			//Y hacemos lo propio con el boton x si es que tenemos que mostrar los inputs
			//ya sea porque esten el menu abierto o desde un choice list abierto entre medias de los mostrados
			beenPressedX = beenPressedX || renderTitle_buttonX(
				new Rect(
					rT.x + rT.width + menuPosition.width * headXButtonMarginLeftPercentage / 100,
					rT.y,
					menuPosition.width * headXButtonWidthPercentage / 100,
					rT.height),
				"X"
				);
		}

		//Evaluamos el clic
		if(beenPressedX) {
			// The order matters: first leave a choice list, then a scan, and only then toggle the
			// menu, so one click never backs out and closes at the same time.
			if(currentlyChoosingInterface != null) {
				//Se pulsa en el cerrar en el boton x o en el titulo, si estabamos en los posibles valores debemos volver
				currentlyChoosingInterface = null;
				currentlyChoosingInterfaceIndex = 0;
			} else if(currentlyScanningInterface != null) {
				//Se pulsa en el cerrar en el boton x o en el titulo, si estabamos en scan options debemos volver
				currentlyScanningInterface = null;
				currentlyScanningInterfaceIndex = 0;
			} else
			if(currentlyScanningInterface == null) {
				//Clic en el boton X o clic en el titulo
				menuOpened = !menuOpened;
			}
		}

		//2. Pintamos la columna body si esta abierto el menu
		if(currentlyScanningInterface == null && menuOpened) {

			//Evaluamos el total de filas que ocupa el listado para crear el componente del listado que es scrollable
			int rows;
			string currentInterface;
			string configI, configS1, configS2, configS3;
			string choice;
			bool opt;
			bool onlyChoices;
			string spec = "showinmenu";
			// A choice list has one row for the unnumbered "choice", one for each of "choice1",
			// "choice2"... up to the first missing number, one scan row when Alt is set, and one
			// for Cancel. With choice, choice1, choice2 and Alt that makes 5.
			if(currentlyChoosingInterface != null) {
				//Obtenemos la cantidad de choices
				rows = 1;
				configI = GInputManager.configInterface(currentlyChoosingInterface);
				while(true) {
					string nextChoice = GInputHelper.configGetValueString(configI, "choice" + rows);
					if(nextChoice == null) {
						break;
					}
					rows++;
				}
				choice = GInputHelper.configGetValueString(configI, "choice");
				if(choice == null) {
					rows--;
				}
				if(currentlyChoosingInterfaceAlt) {
					rows++;
				}
				rows++;
			} else {
				//Obtenemos la cantidad máxima de filas
				rows = 0;
				// firstInterfaceName and nextInterfaceName walk one cursor. Counting and drawing
				// each restart from firstInterfaceName with the same filter, so the scroll height
				// matches the rows actually drawn.
				currentInterface = GInputManager.firstInterfaceName(spec);
				while(currentInterface != null) {
					rows++;
					currentInterface = GInputManager.nextInterfaceName(spec);
				}
			}
			//Creamos el listado dentro de un scrollbox
			float columWidth = menuPosition.width 
				- wholeRowOuterLeftMarginPixels*2
				- scrollColumnWidthPixels;
			// Relative to the group. With the defaults it is 328 + 16 + 6 = 350 px wide and 400 -
			// 10 - 5 - 50 = 335 px high when the scrollbar sits outside.
			Rect pos = new Rect(
				wholeRowOuterLeftMarginPixels + bodyRowOuterMarginLeftPixels,
				wholeRowOuterTopMarginPixels + bodyRowOuterMarginTopPixels + headRowHeightPixels,
				columWidth + scrollColumnWidthPixels + (scrollColumnOutside ? scrollColumnOutsideWidthPixels : 0),
				menuPosition.height - wholeRowOuterTopMarginPixels - bodyRowOuterMarginTopPixels - headRowHeightPixels - (scrollColumnOutside ? 0 : bodyRowOuterMarginTopPixels)
				);
			Rect scrollPort = pos;

			// The content height is rows times (row + gap), minus the trailing gap, plus one gap
			// again when the scrollbar sits outside. Five rows give 5*40 - 5 + 5 = 200 px.
			Rect globalSizeView = new Rect(0, 0, columWidth, (bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*rows-bodyRowInnerTopMarginPixels+(scrollColumnOutside ? bodyRowInnerTopMarginPixels : 0));

			renderScrollBegin(scrollPort, globalSizeView);

			//Iteramos sobre los inputs
			if(currentlyChoosingInterface != null) {
				//Pintamos un listado de choices

				int amount = 0;
				choice = null;
				int i = 0;
				configI = GInputManager.configInterface(currentlyChoosingInterface);

				//Pintamos todos los posibles valores
				while(true) {
					// Without an unnumbered "choice", amount becomes 1 and i starts at 1, so
					// i-amount still puts the first row at 0 with no gap.
					if(i == 0) {
						choice = GInputHelper.configGetValueString(configI, "choice");
						if(choice == null) {
							amount++;
						}
						if(choice == null) {
							i++;
						} else {
							//Dejamos i = 0 para pintar el choice sin numero en 0 y el resto de opciones del choice en 1,2,etc.
						}
					}
					if(i > 0) {
						choice = GInputHelper.configGetValueString(configI, "choice" + (i));
						if(choice == null) {
							break;
						}
					}

					//2.1. Pintamos
					Rect rChOp =
						new Rect(
							0.0f,
							(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i-amount),
							columWidth + choiceButtonsDeltaWidthPixels,
							bodyRowHeightPixels
						);
					if(renderChosingOption(rChOp, choice, i-amount, 0)) {
						//Elegido una de las choices, damos el valor y cerramos
						string sourceI = "source" + currentlyChoosingInterfaceIndex;
						string value = sourceI + "=" + choice;
						GInputManager.configInterface(currentlyChoosingInterface, GInputHelper.configMerge(value, configI));
						
						currentlyChoosingInterface = null;
						currentlyChoosingInterfaceIndex = 0;
						break;	//ya no se esta eligiendo, salimos sin acabar el listado
					}
					i++;
				}

				//2.1. Pintamos
				//Primero pintar opciones extra
				if(currentlyChoosingInterfaceAlt) {
					if(renderChosingOption(new Rect(
						0.0f,
						(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i-amount),
						columWidth + choiceButtonsDeltaWidthPixels,
						bodyRowHeightPixels),
						"Click here and move/press an axis/button...", i-amount, 1)) {
						// Only a scan that actually started switches the menu to scan mode. Either
						// way the choice list closes.
						if(GInputManager.startInputScan(currentlyChoosingInterface, "source" + currentlyChoosingInterfaceIndex)) {
							currentlyScanningInterface = currentlyChoosingInterface;
							currentlyScanningInterfaceIndex = currentlyChoosingInterfaceIndex;
						}
						currentlyChoosingInterface = null;
						currentlyChoosingInterfaceIndex = 0;
					}
					i++;
				}

				//Luego pintar opciones estandar
				if(renderChosingOption(new Rect(
					0.0f,
					(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i-amount),
					columWidth + choiceButtonsDeltaWidthPixels,
					bodyRowHeightPixels),
					"Cancel", i-amount, 2)) {
					//Clic en el cancel, volvemos
					currentlyChoosingInterface = null;
					currentlyChoosingInterfaceIndex = 0;
				}
			} else {
				//Pintamos un listado de interfaces de input bien alineadas

				currentInterface = GInputManager.firstInterfaceName(spec);
				
				int i = 0;
				while(currentInterface != null) {
					bool scanTrue;
					float nextLeft = 0.0f;	//posición x pintada
					
					configI = GInputManager.configInterface(currentInterface);
					configS1 = GInputHelper.configGetValueString(configI, "source1", "(unassigned)");
					configS2 = GInputHelper.configGetValueString(configI, "source2", "(unassigned)");
					configS3 = GInputHelper.configGetValueString(configI, "source3", "(unassigned)");
					opt = (GInputHelper.configGetValueString(configI, "choice") != null || GInputHelper.configGetValueString(configI, "choice1") != null);
					onlyChoices = GInputHelper.configGetValueBool(configI, "onlychoices");
					
					//2.1. Pintamos
					if(showFirstColumn) {
						// Column numbers 1 to 3 match source slots 1 to 3. Column 0 is the
						// interface name.
						renderMenuOption(
							new Rect(
								nextLeft = nextLeft + columWidth * firstColumnLeftMarginPercentage / 100.0f,
								(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i),
								columWidth * firstColumnWidthPercentage / 100.0f,
								bodyRowHeightPixels),
							currentInterface,
							0, i, 0);
					}
					
					if(showSecondColumn) {
						// Only the cell of the slot being scanned shows the prompt instead of its
						// binding.
						scanTrue = currentlyScanningInterface != null && currentlyScanningInterface.Equals(currentInterface) && currentlyScanningInterfaceIndex == 1;
						if(renderMenuOption(
							new Rect(
								nextLeft = nextLeft + columWidth * secondColumnLeftMarginPercentage / 100.0f + columWidth * firstColumnWidthPercentage / 100.0f,
								(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i),
								columWidth * secondColumnWidthPercentage / 100.0f - ((!opt || onlyChoices) ? 0 : choiceWidthPixels),
								bodyRowHeightPixels),
							(!scanTrue) ? (onlyChoices ? configS1 + "..." : configS1) : ("Move/Press a Axis/Button/Key"),
							1, i, 0)) {
							// The main button of a choice-only interface opens the list with Alt
							// set, which adds the scan row. The "..." button opens it with Alt
							// cleared.
							if(!onlyChoices) {
								if(GInputManager.startInputScan(currentInterface, "source1")) {
									currentlyScanningInterface = currentInterface;
									currentlyScanningInterfaceIndex = 1;
								}
							} else {
								currentlyChoosingInterface = currentInterface;
								currentlyChoosingInterfaceIndex = 1;
								currentlyChoosingInterfaceAlt = true;
							}
						}
						if(opt && !onlyChoices && renderMenuMiniOption(
							new Rect(
								nextLeft + columWidth * secondColumnWidthPercentage / 100.0f - choiceWidthPixels,
								(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i),
								choiceWidthPixels,
								bodyRowHeightPixels),
							"...",
							1, i, 0)) {
							currentlyChoosingInterface = currentInterface;
							currentlyChoosingInterfaceIndex = 1;
							currentlyChoosingInterfaceAlt = false;
						}
					}

					if(showThirdColumn) {
						scanTrue = currentlyScanningInterface != null && currentlyScanningInterface.Equals(currentInterface) && currentlyScanningInterfaceIndex == 2;
						if(renderMenuOption(
							new Rect(
								nextLeft = nextLeft + columWidth * thirdColumnLeftMarginPercentage / 100.0f + columWidth * secondColumnWidthPercentage / 100.0f,
								(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i),
								columWidth * thirdColumnWidthPercentage / 100.0f - ((!opt || onlyChoices) ? 0 : choiceWidthPixels),
								bodyRowHeightPixels),
							(!scanTrue) ? (onlyChoices ? configS2 + "..." : configS2) : ("Move/Press a Axis/Button/Key"),
							2, i, 0)) {
							if(!onlyChoices) {
								if(GInputManager.startInputScan(currentInterface, "source2")) {
									currentlyScanningInterface = currentInterface;
									currentlyScanningInterfaceIndex = 2;
								}
							} else {
								currentlyChoosingInterface = currentInterface;
								currentlyChoosingInterfaceIndex = 2;
								currentlyChoosingInterfaceAlt = true;
							}
						}
						if(opt && !onlyChoices && renderMenuOption(
							new Rect(
								nextLeft + columWidth * thirdColumnWidthPercentage / 100.0f - choiceWidthPixels,
								(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i),
								choiceWidthPixels,
								bodyRowHeightPixels),
							"...",
							2, i, 0)) {
							currentlyChoosingInterface = currentInterface;
							currentlyChoosingInterfaceIndex = 2;
							currentlyChoosingInterfaceAlt = false;
						}
					}

					if(showFourthColumn) {
						scanTrue = currentlyScanningInterface != null && currentlyScanningInterface.Equals(currentInterface) && currentlyScanningInterfaceIndex == 3;
						if(renderMenuOption(
							new Rect(
								nextLeft = nextLeft + columWidth * fourthColumnLeftMarginPercentage / 100.0f + columWidth * thirdColumnWidthPercentage / 100.0f,
								(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i),
								columWidth * fourthColumnWidthPercentage / 100.0f - ((!opt || onlyChoices) ? 0 : choiceWidthPixels),
								bodyRowHeightPixels),
							(!scanTrue) ? (onlyChoices ? configS3 + "..." : configS3) : ("Move/Press a Axis/Button/Key"),
							3, i, 0)) {
							if(!onlyChoices) {
								if(GInputManager.startInputScan(currentInterface, "source3")) {
									currentlyScanningInterface = currentInterface;
									currentlyScanningInterfaceIndex = 3;
								}
							} else {
								currentlyChoosingInterface = currentInterface;
								currentlyChoosingInterfaceIndex = 3;
								currentlyChoosingInterfaceAlt = true;
							}
						}
						if(opt && !onlyChoices && renderMenuOption(
							new Rect(
								nextLeft + columWidth * fourthColumnWidthPercentage / 100.0f - choiceWidthPixels,
								(bodyRowHeightPixels+bodyRowInnerTopMarginPixels)*(i),
								choiceWidthPixels,
								bodyRowHeightPixels),
							"...",
							3, i, 0)) {
							currentlyChoosingInterface = currentInterface;
							currentlyChoosingInterfaceIndex = 3;
							currentlyChoosingInterfaceAlt = false;
						}
					}
					
					i++;
					currentInterface = GInputManager.nextInterfaceName(spec);
				}
			}
			
			renderScrollEnd(pos, globalSizeView);
		}

		renderMenuEnd(r, opened);
	}
	
	protected bool renderTitle_menuScanning(Rect position, string text, string interfaceName)
	{
		// With the X button shown, the title is still drawn as a button but its click is dropped,
		// so only X closes. Without X, the title itself is the close target.
		if(headShowXButton) {
			GUI.Button(position, text);
			return false;
		} else {
			return GUI.Button(position, text);
		}
	}
	protected void renderTitle_menuScanningHelp(Rect position, string text, string interfaceName)
	{
		GUI.Label(position, text);
	}
	protected bool renderTitle_menuChoosing(Rect position, string text, string interfaceName)
	{
		if(headShowXButton) {
			GUI.Button(position, text);
			return false;
		} else {
			return GUI.Button(position, text);
		}
	}
	protected bool renderTitle_menuOpened(Rect position, string text)
	{
		if(headShowXButton) {
			GUI.Button(position, text);
			return false;
		} else {
			return GUI.Button(position, text);
		}
	}
	protected bool renderTitle_menuClosed(Rect position, string text)
	{
		// A closed menu never shows the X button, so a title click is the mouse's only way to open
		// it and always counts.
		return GUI.Button(position, text);
	}
	protected bool renderTitle_buttonX(Rect position, string text)
	{
		return GUI.Button(position, text);
	}
	protected void renderMenuBegin(Rect position, bool opened)
	{
		// BeginGroup makes every later Rect relative to the menu corner and clips to it.
		// renderMenuEnd must close it on every pass.
		GUI.BeginGroup(position);
		// The box stops short of the outside scroll column: 360 - 16 - 4 = 340 px wide with the
		// defaults.
		GUI.Box(new Rect(0.0f, 0.0f, position.width - (scrollColumnOutside ? scrollColumnWidthPixels : 0) + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0), position.height), string.Empty);
	}
	protected void renderMenuEnd(Rect position, bool opened)
	{
		GUI.EndGroup();
	}
	/// <summary>
	/// BeginScrollView returns the new offset, so it is stored to persist across frames. One offset
	/// serves both the interface list and the choice lists.
	/// </summary>
	Vector2 renderScrollPosition = Vector2.zero;
	protected void renderScrollBegin(Rect position, Rect innerArea)
	{
		renderScrollPosition = GUI.BeginScrollView(position, renderScrollPosition, innerArea);
	}
	protected void renderScrollEnd(Rect position, Rect innerArea)
	{
		GUI.EndScrollView();
	}
	protected bool renderChosingOption(Rect position, string text, int index, int special)
	{
		return GUI.Button(position, text);
	}
	protected bool renderMenuOption(Rect position, string text, int column, int index, int special)
	{
		// Column 0 is drawn as a label pushed down by bodyLabelTopMargin and is never clickable.
		if(column < 1) {
			GUI.Label(
				new Rect(
					position.x, 
					position.y + bodyLabelTopMargin, 
					position.width,
					position.height - bodyLabelTopMargin),
				text
				);
			return false;
		} else {
			return GUI.Button(position, text);
		}
	}
	protected bool renderMenuMiniOption(Rect position, string text, int column, int index, int special)
	{
		if(column < 1) {
			GUI.Label(
				new Rect(
					position.x, 
					position.y + bodyLabelTopMargin, 
					position.width,
					position.height - bodyLabelTopMargin),
				text
				);
			return false;
		} else {
			return GUI.Button(position, text);
		}
	}
}
