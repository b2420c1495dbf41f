/// <summary>
/// Click callback that carries the integer id of the clicked element.
/// </summary>
public delegate void FiveElementOnClickCallBack(int id);
