// Replacement for 2D Toolkit's tk2dSprite, written from its callers in src/.
public class tk2dSprite : tk2dBaseSprite
{
}
