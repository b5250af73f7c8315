/// <summary>
/// Keys of the strings the code looks up by name; each value is the key in MetaData's
/// localization map.
/// </summary>
public static class LocalizeIds
{
	/// <summary>
	/// Each value spells its own name exactly, so a constant may be renamed only while its string
	/// still matches the key held in the localization map.
	/// </summary>
	public const string hero_armor = "hero_armor";

	public const string hero_armor_build = "hero_armor_build";

	public const string hero_armor_level = "hero_armor_level";

	/// <summary>
	/// The _short keys are separate entries beside their full forms hero_armor_level and
	/// hero_module_level, so each needs its own text in the map.
	/// </summary>
	public const string hero_armor_level_short = "hero_armor_level_short";

	public const string hero_armor_upgrade = "hero_armor_upgrade";

	public const string hero_assemble = "hero_assemble";

	public const string hero_crit = "hero_crit";

	public const string hero_dazed = "hero_dazed";

	public const string hero_evolve_major = "hero_evolve_major";

	public const string hero_evolve_minor = "hero_evolve_minor";

	public const string hero_health = "hero_health";

	public const string hero_level = "hero_level";

	public const string hero_module_build = "hero_module_build";

	public const string hero_module_level = "hero_module_level";

	public const string hero_module_level_short = "hero_module_level_short";

	public const string hero_module_upgrade = "hero_module_upgrade";

	public const string hero_power_string = "hero_power_string";

	public const string hero_range = "hero_range";

	public const string hero_rating = "hero_rating";

	public const string hero_reaction = "hero_reaction";

	public const string hero_speed = "hero_speed";

	public const string hero_stagger = "hero_stagger";

	public const string hero_strength = "hero_strength";

	/// <summary>
	/// A language lacking either level_info key gets the English text through
	/// LocalizationMap.StringForKey, and null if English lacks it too.
	/// </summary>
	public const string level_info_minimum = "level_info_minimum";

	public const string level_info_recommended = "level_info_recommended";

	/// <summary>
	/// shared_speed_down is not built from shared_speed; the map must hold both keys.
	/// </summary>
	public const string shared_speed = "shared_speed";

	public const string shared_speed_down = "shared_speed_down";
}
