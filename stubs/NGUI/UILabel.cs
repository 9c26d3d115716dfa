// Replacement for NGUI's UILabel, written from its callers in src/.
public class UILabel : UIWidget
{
	public string text = "";
}
