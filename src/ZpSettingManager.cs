using UnityEngine;

/// <summary>
/// The option switches, kept in ZpPlayerPrefs and saved on each change. LOWSPEC is the low-spec
/// mode in force, read once at start; the option screen changes LOWSPEC_TEMP, the saved value
/// that takes effect at the next start.
/// </summary>
public class ZpSettingManager : ZpSingleton<ZpSettingManager>
{
	private Setting m_LowSpec;

	public override void Init()
	{
		m_LowSpec = LOWSPEC_TEMP;
	}

	public Setting BGM
	{
		get { return Get("SETTING_BGM", Setting.ON); }
		set { Set("SETTING_BGM", value); }
	}

	public Setting EFFECT
	{
		get { return Get("SETTING_EFFECT", Setting.ON); }
		set { Set("SETTING_EFFECT", value); }
	}

	public Setting PUSH
	{
		get { return Get("SETTING_PUSH", Setting.ON); }
		set { Set("SETTING_PUSH", value); }
	}

	public Setting RECEIVEMESSAGE
	{
		get { return Get("SETTING_RECEIVEMESSAGE", Setting.ON); }
		set { Set("SETTING_RECEIVEMESSAGE", value); }
	}

	public Setting PROFILEIMGAE
	{
		get { return Get("SETTING_PROFILEIMAGE", Setting.ON); }
		set { Set("SETTING_PROFILEIMAGE", value); }
	}

	public Setting POSTING
	{
		get { return Get("SETTING_POSTING", Setting.ON); }
		set { Set("SETTING_POSTING", value); }
	}

	public Setting SNSLOG
	{
		get { return Get("SETTING_SNSLOG", Setting.ON); }
		set { Set("SETTING_SNSLOG", value); }
	}

	public Setting AUTO_STEER
	{
		get { return Get("SETTING_AUTO_STEER", Setting.OFF); }
	}

	public Setting LOWSPEC
	{
		get { return m_LowSpec; }
		set { m_LowSpec = value; }
	}

	public Setting LOWSPEC_TEMP
	{
		get { return Get("SETTING_LOWSPEC", Setting.OFF); }
		set { Set("SETTING_LOWSPEC", value); }
	}

	private Setting Get(string key, Setting defaultValue)
	{
		return (Setting)ZpPlayerPrefs.GetInt(key, (int)defaultValue);
	}

	private void Set(string key, Setting value)
	{
		ZpPlayerPrefs.SetInt(key, (int)value);
		ZpPlayerPrefs.Save();
	}
}
