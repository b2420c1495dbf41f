/// <summary>
/// Click callback that passes the InventoryBase item that was clicked.
/// </summary>
public delegate void OnClickCallBackDelegate(InventoryBase invent);
