/*
 * Hosts a tabbed synthesis popup with three panels: parts alchemy, material compose and
 * evolution-kit compose. Each Init*Window method records its tab as open, ticks that tab's
 * checkbox, shows only its panel through SetView and initializes that panel's component. Calling a
 * method again while its tab is already open returns early and does nothing.
 */
using UnityEngine;

public class prefabAllSynthesisPopup : ZpPopupDialogBase
{

		public ZpGarage_PartsAlchemyPopup PartsAlchemy;
		public ZpGarage_Compose_Element ElementCompose;
		public ZpGarage_Compose_Element EvolutionKitsCompose;
		/// <summary>
		/// Records which tab is open so that selecting it again does not reinitialize it. It starts
		/// at NONE, so the first Init call for any of the three tabs runs.
		/// </summary>
		private ALL_SYNTHESIS OpneTypeTap = ALL_SYNTHESIS.NONE;
		private ZpInventory.VEHICLE_PARTS parts_Type;
		public ZpUICheckbox[] checkBtn;
		public GameObject[] menuWindow;
		public UILabel title_parts;
		public UILabel title_stuff;
		public UILabel title_LfConsumption;
		public UILabel title_Lfstuff;
		public UILabel title_RtstuffList;

		void Awake(){

			Initialize(true);

			parts_Type = ZpInventory.VEHICLE_PARTS.BODY;
			// 팝업 타이틀
			m_LabelTitle.text =  ZpGlobals.s_ScriptCSVGlobalText.GetString("DecomposeVehiclePopupTitle");
			title_parts.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("AllSynthesisParts");
			title_stuff.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Compose_ElementTab");
			title_LfConsumption.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Synthesis_LfConsumption");
			title_Lfstuff.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Synthesis_Lfstuff");
			title_RtstuffList.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Synthesis_stuffList");

		}

		/// <summary>
		/// The type is only stored here and handed over by InitPartWindow. If the parts tab is
		/// already open, the early return leaves the type stored until the tab is next opened.
		/// </summary>
		public void SetOpenPartType(ZpInventory.VEHICLE_PARTS type){
			parts_Type = type;
			InitPartWindow();
	}

	public void InitPartWindow(){
		if(OpneTypeTap == ALL_SYNTHESIS.PART)
			return;

		OpneTypeTap = ALL_SYNTHESIS.PART;
		checkBtn[0].isChecked = true;
		SetView(ALL_SYNTHESIS.PART);
		PartsAlchemy.InitializePartsAlchemyInfo(parts_Type);
		// Resets to BODY after use, so switching back to the parts tab without calling
		// SetOpenPartType opens it on the body part.
		parts_Type = ZpInventory.VEHICLE_PARTS.BODY;
	}

	public void InitStuffWindow(){
		if(OpneTypeTap == ALL_SYNTHESIS.STUFF)
			return;
		OpneTypeTap = ALL_SYNTHESIS.STUFF;
		checkBtn[1].isChecked = true;
		
		SetView(ALL_SYNTHESIS.STUFF);
		ElementCompose.InitCompose(ZpInventory.ProductType.INGREDIENT);
	}

	public void InitEvolutionKitsWindow(){
		if(OpneTypeTap == ALL_SYNTHESIS.EVOLUTION)
			return;
		OpneTypeTap = ALL_SYNTHESIS.EVOLUTION;
		checkBtn[2].isChecked = true;
		
		SetView(ALL_SYNTHESIS.EVOLUTION);
		EvolutionKitsCompose.InitCompose(ZpInventory.ProductType.EVOLUTION_KITS);
	}
	

	/// <summary>
	/// menuWindow needs at least three panels, ordered so that each index equals the enum's integer
	/// value. All three are hidden first, so only the requested panel ends up active.
	/// </summary>
	private void SetView(ALL_SYNTHESIS onView){
		menuWindow[0].SetActive(false);
		menuWindow[1].SetActive(false);
		menuWindow[2].SetActive(false);

		
		menuWindow[(int)onView].SetActive(true);
		
		
	}



	
}
