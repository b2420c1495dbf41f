// Stand-in for tk2d's sprite collection data (named only as a parameter type).
public class tk2dSpriteCollectionData { }
