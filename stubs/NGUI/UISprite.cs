// Replacement for NGUI's UISprite, written from its callers in src/.
public class UISprite : UIWidget
{
}
