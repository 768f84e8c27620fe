// Types of GameManager's properties; nothing in this project fills them.
public class Cipher
{
}

public class JosnConfigData
{
}

public class AssetBundleJson
{
}
