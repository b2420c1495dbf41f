using UnityEngine;

public class ModuleWindowBase : MonoBehaviour {
	public KConnectPanel _connectPanel;
	public AttributeManager _attributeManager;
}
