/*
 * Holds a flat set of named string keys, grouped by the prefix before the first underscore in each
 * field name, so code can write a checked identifier instead of retyping a literal. Every member
 * is a public static string field set by its initializer before it is first read. The class has no
 * methods and no instance state. In each field, the text after the first underscore is exactly its
 * value, as SmallEnemy_smallplane1 holds "smallplane1" and Queue_L8_90 holds "L8_90". No two
 * fields in the class hold the same string, so a lookup keyed only by the string cannot confuse
 * one entry with another.
 */
namespace GameDataEditor
{
	/// <summary>
	/// Every member is static, so an instance carries nothing, and reads go through the type name,
	/// as in GDEItemKeys.Score_Score. The fields are neither const nor readonly. An assignment
	/// anywhere in the program therefore replaces the value for every later reader. Because they
	/// are not const, callers read the current value at run time instead of having the literal
	/// copied into their own code when they are built.
	/// </summary>
	public class GDEItemKeys
	{
		/// <summary>
		/// The SmallEnemy group has eleven keys, smallplane1 through smallplane11, all lower case
		/// and without gaps. C# string equality is ordinal and case-sensitive, so "SmallPlane1" or
		/// "smallPlane1" would not equal any of these values.
		/// </summary>
		public static string SmallEnemy_smallplane1 = "smallplane1";
		public static string SmallEnemy_smallplane2 = "smallplane2";
		public static string SmallEnemy_smallplane3 = "smallplane3";
		public static string SmallEnemy_smallplane4 = "smallplane4";
		public static string SmallEnemy_smallplane5 = "smallplane5";
		public static string SmallEnemy_smallplane6 = "smallplane6";
		public static string SmallEnemy_smallplane7 = "smallplane7";
		public static string SmallEnemy_smallplane8 = "smallplane8";
		public static string SmallEnemy_smallplane9 = "smallplane9";
		public static string SmallEnemy_smallplane10 = "smallplane10";
		/// <summary>
		/// Numbers are not zero-padded, so ordinal sorting does not follow numeric order.
		/// Characters are compared one by one, and "smallplane1" is a prefix of "smallplane11",
		/// which then has '1' where "smallplane2" has '2'. The sorted order is therefore
		/// smallplane1, smallplane10, smallplane11, smallplane2.
		/// </summary>
		public static string SmallEnemy_smallplane11 = "smallplane11";


		/// <summary>
		/// The MiddleEnemy group has ten keys, middleplane1 through middleplane10, lower case and
		/// without gaps, with the same unpadded numbering as the small group. None of these values
		/// starts with "smallplane", so no key from one group equals a key from the other.
		/// </summary>
		public static string MiddleEnemy_middleplane1 = "middleplane1";
		public static string MiddleEnemy_middleplane2 = "middleplane2";
		public static string MiddleEnemy_middleplane3 = "middleplane3";
		public static string MiddleEnemy_middleplane4 = "middleplane4";
		public static string MiddleEnemy_middleplane5 = "middleplane5";
		public static string MiddleEnemy_middleplane6 = "middleplane6";
		public static string MiddleEnemy_middleplane7 = "middleplane7";
		public static string MiddleEnemy_middleplane8 = "middleplane8";
		public static string MiddleEnemy_middleplane9 = "middleplane9";
		/// <summary>
		/// Under ordinal order, "middleplane10" sorts directly after "middleplane1" and before
		/// "middleplane2", because its eleventh character '1' sorts before '2'.
		/// </summary>
		public static string MiddleEnemy_middleplane10 = "middleplane10";


		/// <summary>
		/// The BossEnemy group has eight keys, boss1 through boss8. Every number here has a single
		/// digit, so ordinal string order and numeric order agree for this group, unlike the small
		/// and middle groups.
		/// </summary>
		public static string BossEnemy_boss1 = "boss1";
		public static string BossEnemy_boss2 = "boss2";
		public static string BossEnemy_boss3 = "boss3";
		public static string BossEnemy_boss4 = "boss4";
		public static string BossEnemy_boss5 = "boss5";
		public static string BossEnemy_boss6 = "boss6";
		public static string BossEnemy_boss7 = "boss7";
		public static string BossEnemy_boss8 = "boss8";


		/// <summary>
		/// The Player group has nine keys that form a full three-by-three grid. The first number
		/// runs 1 to 3, and within each, the second number runs 1 to 3. These values start with a
		/// capital P and contain a capital W, unlike the all-lower-case enemy keys, and they must
		/// be matched exactly as written.
		/// </summary>
		public static string Player_PlaneWeapon1_1 = "PlaneWeapon1_1";
		public static string Player_PlaneWeapon1_2 = "PlaneWeapon1_2";
		public static string Player_PlaneWeapon1_3 = "PlaneWeapon1_3";
		/// <summary>
		/// The second row of the grid begins here. It keeps the same second numbers, 1 to 3, and
		/// raises the first number to 2.
		/// </summary>
		public static string Player_PlaneWeapon2_1 = "PlaneWeapon2_1";
		public static string Player_PlaneWeapon2_2 = "PlaneWeapon2_2";
		public static string Player_PlaneWeapon2_3 = "PlaneWeapon2_3";
		/// <summary>
		/// This is the third and last row. PlaneWeapon3_3 is the highest pair in the group, and no
		/// PlaneWeapon key has a 0 or a 4 in either position.
		/// </summary>
		public static string Player_PlaneWeapon3_1 = "PlaneWeapon3_1";
		public static string Player_PlaneWeapon3_2 = "PlaneWeapon3_2";
		public static string Player_PlaneWeapon3_3 = "PlaneWeapon3_3";


		/// <summary>
		/// The Queue group is the largest, with 523 keys. Each value has the form
		/// L&lt;n&gt;_&lt;m&gt;, with n from 1 to 8. Within each n, m starts at 1 and rises without
		/// gaps to that run's maximum: 39, 73, 46, 75, 69, 99, 32 and 90. For n = 3 and m = 7, the
		/// value is "L3_7", held by Queue_L3_7.
		/// </summary>
		public static string Queue_L1_1 = "L1_1";
		public static string Queue_L1_2 = "L1_2";
		public static string Queue_L1_3 = "L1_3";
		public static string Queue_L1_4 = "L1_4";
		public static string Queue_L1_5 = "L1_5";
		public static string Queue_L1_6 = "L1_6";
		public static string Queue_L1_7 = "L1_7";
		public static string Queue_L1_8 = "L1_8";
		public static string Queue_L1_9 = "L1_9";
		/// <summary>
		/// L1_10 is the first two-digit key of the run. Ordinal sorting places "L1_10" to "L1_19"
		/// between "L1_1" and "L1_2", because after the shared "L1_1" the shorter string sorts
		/// first, and '0' through '9' then follow.
		/// </summary>
		public static string Queue_L1_10 = "L1_10";
		public static string Queue_L1_11 = "L1_11";
		public static string Queue_L1_12 = "L1_12";
		public static string Queue_L1_13 = "L1_13";
		public static string Queue_L1_14 = "L1_14";
		public static string Queue_L1_15 = "L1_15";
		public static string Queue_L1_16 = "L1_16";
		public static string Queue_L1_17 = "L1_17";
		public static string Queue_L1_18 = "L1_18";
		public static string Queue_L1_19 = "L1_19";
		public static string Queue_L1_20 = "L1_20";
		public static string Queue_L1_21 = "L1_21";
		public static string Queue_L1_22 = "L1_22";
		public static string Queue_L1_23 = "L1_23";
		public static string Queue_L1_24 = "L1_24";
		public static string Queue_L1_25 = "L1_25";
		public static string Queue_L1_26 = "L1_26";
		public static string Queue_L1_27 = "L1_27";
		public static string Queue_L1_28 = "L1_28";
		public static string Queue_L1_29 = "L1_29";
		public static string Queue_L1_30 = "L1_30";
		public static string Queue_L1_31 = "L1_31";
		public static string Queue_L1_32 = "L1_32";
		public static string Queue_L1_33 = "L1_33";
		public static string Queue_L1_34 = "L1_34";
		public static string Queue_L1_35 = "L1_35";
		public static string Queue_L1_36 = "L1_36";
		public static string Queue_L1_37 = "L1_37";
		public static string Queue_L1_38 = "L1_38";
		/// <summary>
		/// L1_39 is the last key with first number 1. The next field returns the second number to 1
		/// and raises the first number to 2.
		/// </summary>
		public static string Queue_L1_39 = "L1_39";
		/// <summary>
		/// The second run has seventy-three keys, L2_1 through L2_73, with no missing numbers. The
		/// letter L is upper case in every queue value.
		/// </summary>
		public static string Queue_L2_1 = "L2_1";
		public static string Queue_L2_2 = "L2_2";
		public static string Queue_L2_3 = "L2_3";
		public static string Queue_L2_4 = "L2_4";
		public static string Queue_L2_5 = "L2_5";
		public static string Queue_L2_6 = "L2_6";
		public static string Queue_L2_7 = "L2_7";
		public static string Queue_L2_8 = "L2_8";
		public static string Queue_L2_9 = "L2_9";
		public static string Queue_L2_10 = "L2_10";
		public static string Queue_L2_11 = "L2_11";
		public static string Queue_L2_12 = "L2_12";
		public static string Queue_L2_13 = "L2_13";
		public static string Queue_L2_14 = "L2_14";
		public static string Queue_L2_15 = "L2_15";
		public static string Queue_L2_16 = "L2_16";
		public static string Queue_L2_17 = "L2_17";
		public static string Queue_L2_18 = "L2_18";
		public static string Queue_L2_19 = "L2_19";
		public static string Queue_L2_20 = "L2_20";
		public static string Queue_L2_21 = "L2_21";
		public static string Queue_L2_22 = "L2_22";
		public static string Queue_L2_23 = "L2_23";
		public static string Queue_L2_24 = "L2_24";
		public static string Queue_L2_25 = "L2_25";
		public static string Queue_L2_26 = "L2_26";
		public static string Queue_L2_27 = "L2_27";
		public static string Queue_L2_28 = "L2_28";
		public static string Queue_L2_29 = "L2_29";
		public static string Queue_L2_30 = "L2_30";
		public static string Queue_L2_31 = "L2_31";
		public static string Queue_L2_32 = "L2_32";
		public static string Queue_L2_33 = "L2_33";
		public static string Queue_L2_34 = "L2_34";
		public static string Queue_L2_35 = "L2_35";
		public static string Queue_L2_36 = "L2_36";
		public static string Queue_L2_37 = "L2_37";
		public static string Queue_L2_38 = "L2_38";
		/// <summary>
		/// Halfway through the second run, the numbering stays contiguous. A key such as "L2_39"
		/// shares its second number with the end of the first run, and the two differ only in the
		/// digit after L.
		/// </summary>
		public static string Queue_L2_39 = "L2_39";
		public static string Queue_L2_40 = "L2_40";
		public static string Queue_L2_41 = "L2_41";
		public static string Queue_L2_42 = "L2_42";
		public static string Queue_L2_43 = "L2_43";
		public static string Queue_L2_44 = "L2_44";
		public static string Queue_L2_45 = "L2_45";
		public static string Queue_L2_46 = "L2_46";
		public static string Queue_L2_47 = "L2_47";
		public static string Queue_L2_48 = "L2_48";
		public static string Queue_L2_49 = "L2_49";
		public static string Queue_L2_50 = "L2_50";
		public static string Queue_L2_51 = "L2_51";
		public static string Queue_L2_52 = "L2_52";
		public static string Queue_L2_53 = "L2_53";
		public static string Queue_L2_54 = "L2_54";
		public static string Queue_L2_55 = "L2_55";
		public static string Queue_L2_56 = "L2_56";
		public static string Queue_L2_57 = "L2_57";
		public static string Queue_L2_58 = "L2_58";
		public static string Queue_L2_59 = "L2_59";
		public static string Queue_L2_60 = "L2_60";
		public static string Queue_L2_61 = "L2_61";
		public static string Queue_L2_62 = "L2_62";
		public static string Queue_L2_63 = "L2_63";
		public static string Queue_L2_64 = "L2_64";
		public static string Queue_L2_65 = "L2_65";
		public static string Queue_L2_66 = "L2_66";
		public static string Queue_L2_67 = "L2_67";
		public static string Queue_L2_68 = "L2_68";
		public static string Queue_L2_69 = "L2_69";
		public static string Queue_L2_70 = "L2_70";
		public static string Queue_L2_71 = "L2_71";
		public static string Queue_L2_72 = "L2_72";
		/// <summary>
		/// L2_73 ends the second run. No "L2_74" or higher exists, so any string built past this
		/// bound matches no field.
		/// </summary>
		public static string Queue_L2_73 = "L2_73";
		/// <summary>
		/// The third run has forty-six keys, L3_1 through L3_46, with no gaps in the numbering.
		/// </summary>
		public static string Queue_L3_1 = "L3_1";
		public static string Queue_L3_2 = "L3_2";
		public static string Queue_L3_3 = "L3_3";
		public static string Queue_L3_4 = "L3_4";
		public static string Queue_L3_5 = "L3_5";
		public static string Queue_L3_6 = "L3_6";
		public static string Queue_L3_7 = "L3_7";
		public static string Queue_L3_8 = "L3_8";
		public static string Queue_L3_9 = "L3_9";
		public static string Queue_L3_10 = "L3_10";
		public static string Queue_L3_11 = "L3_11";
		public static string Queue_L3_12 = "L3_12";
		public static string Queue_L3_13 = "L3_13";
		public static string Queue_L3_14 = "L3_14";
		public static string Queue_L3_15 = "L3_15";
		public static string Queue_L3_16 = "L3_16";
		public static string Queue_L3_17 = "L3_17";
		public static string Queue_L3_18 = "L3_18";
		public static string Queue_L3_19 = "L3_19";
		public static string Queue_L3_20 = "L3_20";
		public static string Queue_L3_21 = "L3_21";
		public static string Queue_L3_22 = "L3_22";
		public static string Queue_L3_23 = "L3_23";
		public static string Queue_L3_24 = "L3_24";
		public static string Queue_L3_25 = "L3_25";
		public static string Queue_L3_26 = "L3_26";
		public static string Queue_L3_27 = "L3_27";
		public static string Queue_L3_28 = "L3_28";
		public static string Queue_L3_29 = "L3_29";
		public static string Queue_L3_30 = "L3_30";
		public static string Queue_L3_31 = "L3_31";
		public static string Queue_L3_32 = "L3_32";
		public static string Queue_L3_33 = "L3_33";
		public static string Queue_L3_34 = "L3_34";
		public static string Queue_L3_35 = "L3_35";
		public static string Queue_L3_36 = "L3_36";
		public static string Queue_L3_37 = "L3_37";
		public static string Queue_L3_38 = "L3_38";
		public static string Queue_L3_39 = "L3_39";
		public static string Queue_L3_40 = "L3_40";
		public static string Queue_L3_41 = "L3_41";
		public static string Queue_L3_42 = "L3_42";
		public static string Queue_L3_43 = "L3_43";
		public static string Queue_L3_44 = "L3_44";
		public static string Queue_L3_45 = "L3_45";
		/// <summary>
		/// L3_46 ends the third run. The next field begins the fourth run at L4_1.
		/// </summary>
		public static string Queue_L3_46 = "L3_46";
		/// <summary>
		/// The fourth run has seventy-five keys, L4_1 through L4_75, with no gaps in the numbering.
		/// </summary>
		public static string Queue_L4_1 = "L4_1";
		public static string Queue_L4_2 = "L4_2";
		public static string Queue_L4_3 = "L4_3";
		public static string Queue_L4_4 = "L4_4";
		public static string Queue_L4_5 = "L4_5";
		public static string Queue_L4_6 = "L4_6";
		public static string Queue_L4_7 = "L4_7";
		public static string Queue_L4_8 = "L4_8";
		public static string Queue_L4_9 = "L4_9";
		public static string Queue_L4_10 = "L4_10";
		public static string Queue_L4_11 = "L4_11";
		public static string Queue_L4_12 = "L4_12";
		public static string Queue_L4_13 = "L4_13";
		public static string Queue_L4_14 = "L4_14";
		public static string Queue_L4_15 = "L4_15";
		public static string Queue_L4_16 = "L4_16";
		public static string Queue_L4_17 = "L4_17";
		public static string Queue_L4_18 = "L4_18";
		public static string Queue_L4_19 = "L4_19";
		public static string Queue_L4_20 = "L4_20";
		public static string Queue_L4_21 = "L4_21";
		public static string Queue_L4_22 = "L4_22";
		public static string Queue_L4_23 = "L4_23";
		public static string Queue_L4_24 = "L4_24";
		public static string Queue_L4_25 = "L4_25";
		public static string Queue_L4_26 = "L4_26";
		public static string Queue_L4_27 = "L4_27";
		public static string Queue_L4_28 = "L4_28";
		public static string Queue_L4_29 = "L4_29";
		public static string Queue_L4_30 = "L4_30";
		public static string Queue_L4_31 = "L4_31";
		public static string Queue_L4_32 = "L4_32";
		public static string Queue_L4_33 = "L4_33";
		public static string Queue_L4_34 = "L4_34";
		public static string Queue_L4_35 = "L4_35";
		public static string Queue_L4_36 = "L4_36";
		public static string Queue_L4_37 = "L4_37";
		/// <summary>
		/// Every queue value, this one included, has exactly one underscore. Splitting "L4_38" at
		/// that underscore yields "L4" and "38", and the same split works for every key in the
		/// group.
		/// </summary>
		public static string Queue_L4_38 = "L4_38";
		public static string Queue_L4_39 = "L4_39";
		public static string Queue_L4_40 = "L4_40";
		public static string Queue_L4_41 = "L4_41";
		public static string Queue_L4_42 = "L4_42";
		public static string Queue_L4_43 = "L4_43";
		public static string Queue_L4_44 = "L4_44";
		public static string Queue_L4_45 = "L4_45";
		public static string Queue_L4_46 = "L4_46";
		public static string Queue_L4_47 = "L4_47";
		public static string Queue_L4_48 = "L4_48";
		public static string Queue_L4_49 = "L4_49";
		public static string Queue_L4_50 = "L4_50";
		public static string Queue_L4_51 = "L4_51";
		public static string Queue_L4_52 = "L4_52";
		public static string Queue_L4_53 = "L4_53";
		public static string Queue_L4_54 = "L4_54";
		public static string Queue_L4_55 = "L4_55";
		public static string Queue_L4_56 = "L4_56";
		public static string Queue_L4_57 = "L4_57";
		public static string Queue_L4_58 = "L4_58";
		public static string Queue_L4_59 = "L4_59";
		public static string Queue_L4_60 = "L4_60";
		public static string Queue_L4_61 = "L4_61";
		public static string Queue_L4_62 = "L4_62";
		public static string Queue_L4_63 = "L4_63";
		public static string Queue_L4_64 = "L4_64";
		public static string Queue_L4_65 = "L4_65";
		public static string Queue_L4_66 = "L4_66";
		public static string Queue_L4_67 = "L4_67";
		public static string Queue_L4_68 = "L4_68";
		public static string Queue_L4_69 = "L4_69";
		public static string Queue_L4_70 = "L4_70";
		public static string Queue_L4_71 = "L4_71";
		public static string Queue_L4_72 = "L4_72";
		public static string Queue_L4_73 = "L4_73";
		public static string Queue_L4_74 = "L4_74";
		/// <summary>
		/// L4_75 ends the fourth run. The next field begins the fifth run at L5_1.
		/// </summary>
		public static string Queue_L4_75 = "L4_75";
		/// <summary>
		/// The fifth run has sixty-nine keys, L5_1 through L5_69, with no gaps in the numbering.
		/// </summary>
		public static string Queue_L5_1 = "L5_1";
		public static string Queue_L5_2 = "L5_2";
		public static string Queue_L5_3 = "L5_3";
		public static string Queue_L5_4 = "L5_4";
		public static string Queue_L5_5 = "L5_5";
		public static string Queue_L5_6 = "L5_6";
		public static string Queue_L5_7 = "L5_7";
		public static string Queue_L5_8 = "L5_8";
		public static string Queue_L5_9 = "L5_9";
		public static string Queue_L5_10 = "L5_10";
		public static string Queue_L5_11 = "L5_11";
		public static string Queue_L5_12 = "L5_12";
		public static string Queue_L5_13 = "L5_13";
		public static string Queue_L5_14 = "L5_14";
		public static string Queue_L5_15 = "L5_15";
		public static string Queue_L5_16 = "L5_16";
		public static string Queue_L5_17 = "L5_17";
		public static string Queue_L5_18 = "L5_18";
		public static string Queue_L5_19 = "L5_19";
		public static string Queue_L5_20 = "L5_20";
		public static string Queue_L5_21 = "L5_21";
		public static string Queue_L5_22 = "L5_22";
		public static string Queue_L5_23 = "L5_23";
		public static string Queue_L5_24 = "L5_24";
		public static string Queue_L5_25 = "L5_25";
		public static string Queue_L5_26 = "L5_26";
		public static string Queue_L5_27 = "L5_27";
		public static string Queue_L5_28 = "L5_28";
		public static string Queue_L5_29 = "L5_29";
		public static string Queue_L5_30 = "L5_30";
		public static string Queue_L5_31 = "L5_31";
		public static string Queue_L5_32 = "L5_32";
		public static string Queue_L5_33 = "L5_33";
		public static string Queue_L5_34 = "L5_34";
		public static string Queue_L5_35 = "L5_35";
		public static string Queue_L5_36 = "L5_36";
		public static string Queue_L5_37 = "L5_37";
		public static string Queue_L5_38 = "L5_38";
		public static string Queue_L5_39 = "L5_39";
		public static string Queue_L5_40 = "L5_40";
		public static string Queue_L5_41 = "L5_41";
		public static string Queue_L5_42 = "L5_42";
		public static string Queue_L5_43 = "L5_43";
		public static string Queue_L5_44 = "L5_44";
		public static string Queue_L5_45 = "L5_45";
		public static string Queue_L5_46 = "L5_46";
		public static string Queue_L5_47 = "L5_47";
		public static string Queue_L5_48 = "L5_48";
		public static string Queue_L5_49 = "L5_49";
		public static string Queue_L5_50 = "L5_50";
		public static string Queue_L5_51 = "L5_51";
		public static string Queue_L5_52 = "L5_52";
		public static string Queue_L5_53 = "L5_53";
		public static string Queue_L5_54 = "L5_54";
		public static string Queue_L5_55 = "L5_55";
		public static string Queue_L5_56 = "L5_56";
		public static string Queue_L5_57 = "L5_57";
		public static string Queue_L5_58 = "L5_58";
		public static string Queue_L5_59 = "L5_59";
		public static string Queue_L5_60 = "L5_60";
		public static string Queue_L5_61 = "L5_61";
		public static string Queue_L5_62 = "L5_62";
		public static string Queue_L5_63 = "L5_63";
		public static string Queue_L5_64 = "L5_64";
		public static string Queue_L5_65 = "L5_65";
		public static string Queue_L5_66 = "L5_66";
		public static string Queue_L5_67 = "L5_67";
		public static string Queue_L5_68 = "L5_68";
		/// <summary>
		/// L5_69 ends the fifth run. The next field begins the sixth and longest run at L6_1.
		/// </summary>
		public static string Queue_L5_69 = "L5_69";
		/// <summary>
		/// The sixth run has ninety-nine keys, L6_1 through L6_99, the most of any run. No second
		/// number anywhere in the group reaches three digits, so every queue value has at most five
		/// characters, as "L6_99" shows.
		/// </summary>
		public static string Queue_L6_1 = "L6_1";
		public static string Queue_L6_2 = "L6_2";
		public static string Queue_L6_3 = "L6_3";
		public static string Queue_L6_4 = "L6_4";
		public static string Queue_L6_5 = "L6_5";
		public static string Queue_L6_6 = "L6_6";
		public static string Queue_L6_7 = "L6_7";
		public static string Queue_L6_8 = "L6_8";
		public static string Queue_L6_9 = "L6_9";
		public static string Queue_L6_10 = "L6_10";
		public static string Queue_L6_11 = "L6_11";
		public static string Queue_L6_12 = "L6_12";
		public static string Queue_L6_13 = "L6_13";
		public static string Queue_L6_14 = "L6_14";
		public static string Queue_L6_15 = "L6_15";
		public static string Queue_L6_16 = "L6_16";
		public static string Queue_L6_17 = "L6_17";
		public static string Queue_L6_18 = "L6_18";
		public static string Queue_L6_19 = "L6_19";
		public static string Queue_L6_20 = "L6_20";
		public static string Queue_L6_21 = "L6_21";
		public static string Queue_L6_22 = "L6_22";
		public static string Queue_L6_23 = "L6_23";
		public static string Queue_L6_24 = "L6_24";
		public static string Queue_L6_25 = "L6_25";
		public static string Queue_L6_26 = "L6_26";
		public static string Queue_L6_27 = "L6_27";
		public static string Queue_L6_28 = "L6_28";
		public static string Queue_L6_29 = "L6_29";
		public static string Queue_L6_30 = "L6_30";
		public static string Queue_L6_31 = "L6_31";
		public static string Queue_L6_32 = "L6_32";
		public static string Queue_L6_33 = "L6_33";
		public static string Queue_L6_34 = "L6_34";
		public static string Queue_L6_35 = "L6_35";
		public static string Queue_L6_36 = "L6_36";
		public static string Queue_L6_37 = "L6_37";
		public static string Queue_L6_38 = "L6_38";
		public static string Queue_L6_39 = "L6_39";
		public static string Queue_L6_40 = "L6_40";
		public static string Queue_L6_41 = "L6_41";
		public static string Queue_L6_42 = "L6_42";
		public static string Queue_L6_43 = "L6_43";
		public static string Queue_L6_44 = "L6_44";
		public static string Queue_L6_45 = "L6_45";
		public static string Queue_L6_46 = "L6_46";
		public static string Queue_L6_47 = "L6_47";
		public static string Queue_L6_48 = "L6_48";
		public static string Queue_L6_49 = "L6_49";
		public static string Queue_L6_50 = "L6_50";
		public static string Queue_L6_51 = "L6_51";
		public static string Queue_L6_52 = "L6_52";
		public static string Queue_L6_53 = "L6_53";
		public static string Queue_L6_54 = "L6_54";
		public static string Queue_L6_55 = "L6_55";
		public static string Queue_L6_56 = "L6_56";
		public static string Queue_L6_57 = "L6_57";
		public static string Queue_L6_58 = "L6_58";
		public static string Queue_L6_59 = "L6_59";
		public static string Queue_L6_60 = "L6_60";
		public static string Queue_L6_61 = "L6_61";
		public static string Queue_L6_62 = "L6_62";
		public static string Queue_L6_63 = "L6_63";
		public static string Queue_L6_64 = "L6_64";
		public static string Queue_L6_65 = "L6_65";
		public static string Queue_L6_66 = "L6_66";
		public static string Queue_L6_67 = "L6_67";
		public static string Queue_L6_68 = "L6_68";
		public static string Queue_L6_69 = "L6_69";
		public static string Queue_L6_70 = "L6_70";
		public static string Queue_L6_71 = "L6_71";
		public static string Queue_L6_72 = "L6_72";
		public static string Queue_L6_73 = "L6_73";
		public static string Queue_L6_74 = "L6_74";
		public static string Queue_L6_75 = "L6_75";
		public static string Queue_L6_76 = "L6_76";
		public static string Queue_L6_77 = "L6_77";
		public static string Queue_L6_78 = "L6_78";
		public static string Queue_L6_79 = "L6_79";
		public static string Queue_L6_80 = "L6_80";
		public static string Queue_L6_81 = "L6_81";
		public static string Queue_L6_82 = "L6_82";
		public static string Queue_L6_83 = "L6_83";
		public static string Queue_L6_84 = "L6_84";
		public static string Queue_L6_85 = "L6_85";
		public static string Queue_L6_86 = "L6_86";
		public static string Queue_L6_87 = "L6_87";
		public static string Queue_L6_88 = "L6_88";
		public static string Queue_L6_89 = "L6_89";
		public static string Queue_L6_90 = "L6_90";
		public static string Queue_L6_91 = "L6_91";
		public static string Queue_L6_92 = "L6_92";
		public static string Queue_L6_93 = "L6_93";
		public static string Queue_L6_94 = "L6_94";
		public static string Queue_L6_95 = "L6_95";
		public static string Queue_L6_96 = "L6_96";
		public static string Queue_L6_97 = "L6_97";
		public static string Queue_L6_98 = "L6_98";
		/// <summary>
		/// L6_99 ends the sixth run. The next field begins the seventh run at L7_1.
		/// </summary>
		public static string Queue_L6_99 = "L6_99";
		/// <summary>
		/// The seventh run has thirty-two keys, L7_1 through L7_32, the fewest of any run.
		/// </summary>
		public static string Queue_L7_1 = "L7_1";
		public static string Queue_L7_2 = "L7_2";
		public static string Queue_L7_3 = "L7_3";
		public static string Queue_L7_4 = "L7_4";
		public static string Queue_L7_5 = "L7_5";
		public static string Queue_L7_6 = "L7_6";
		public static string Queue_L7_7 = "L7_7";
		public static string Queue_L7_8 = "L7_8";
		public static string Queue_L7_9 = "L7_9";
		public static string Queue_L7_10 = "L7_10";
		public static string Queue_L7_11 = "L7_11";
		public static string Queue_L7_12 = "L7_12";
		public static string Queue_L7_13 = "L7_13";
		public static string Queue_L7_14 = "L7_14";
		public static string Queue_L7_15 = "L7_15";
		public static string Queue_L7_16 = "L7_16";
		public static string Queue_L7_17 = "L7_17";
		public static string Queue_L7_18 = "L7_18";
		public static string Queue_L7_19 = "L7_19";
		public static string Queue_L7_20 = "L7_20";
		public static string Queue_L7_21 = "L7_21";
		public static string Queue_L7_22 = "L7_22";
		public static string Queue_L7_23 = "L7_23";
		public static string Queue_L7_24 = "L7_24";
		public static string Queue_L7_25 = "L7_25";
		public static string Queue_L7_26 = "L7_26";
		public static string Queue_L7_27 = "L7_27";
		public static string Queue_L7_28 = "L7_28";
		public static string Queue_L7_29 = "L7_29";
		public static string Queue_L7_30 = "L7_30";
		public static string Queue_L7_31 = "L7_31";
		/// <summary>
		/// L7_32 ends the seventh run. The next field begins the eighth and last run at L8_1.
		/// </summary>
		public static string Queue_L7_32 = "L7_32";
		/// <summary>
		/// The eighth run has ninety keys, L8_1 through L8_90, with no gaps in the numbering.
		/// </summary>
		public static string Queue_L8_1 = "L8_1";
		public static string Queue_L8_2 = "L8_2";
		public static string Queue_L8_3 = "L8_3";
		public static string Queue_L8_4 = "L8_4";
		public static string Queue_L8_5 = "L8_5";
		public static string Queue_L8_6 = "L8_6";
		public static string Queue_L8_7 = "L8_7";
		public static string Queue_L8_8 = "L8_8";
		public static string Queue_L8_9 = "L8_9";
		public static string Queue_L8_10 = "L8_10";
		public static string Queue_L8_11 = "L8_11";
		public static string Queue_L8_12 = "L8_12";
		public static string Queue_L8_13 = "L8_13";
		public static string Queue_L8_14 = "L8_14";
		public static string Queue_L8_15 = "L8_15";
		public static string Queue_L8_16 = "L8_16";
		public static string Queue_L8_17 = "L8_17";
		public static string Queue_L8_18 = "L8_18";
		public static string Queue_L8_19 = "L8_19";
		public static string Queue_L8_20 = "L8_20";
		public static string Queue_L8_21 = "L8_21";
		public static string Queue_L8_22 = "L8_22";
		public static string Queue_L8_23 = "L8_23";
		public static string Queue_L8_24 = "L8_24";
		public static string Queue_L8_25 = "L8_25";
		public static string Queue_L8_26 = "L8_26";
		public static string Queue_L8_27 = "L8_27";
		public static string Queue_L8_28 = "L8_28";
		public static string Queue_L8_29 = "L8_29";
		public static string Queue_L8_30 = "L8_30";
		public static string Queue_L8_31 = "L8_31";
		public static string Queue_L8_32 = "L8_32";
		public static string Queue_L8_33 = "L8_33";
		public static string Queue_L8_34 = "L8_34";
		public static string Queue_L8_35 = "L8_35";
		public static string Queue_L8_36 = "L8_36";
		public static string Queue_L8_37 = "L8_37";
		public static string Queue_L8_38 = "L8_38";
		public static string Queue_L8_39 = "L8_39";
		public static string Queue_L8_40 = "L8_40";
		public static string Queue_L8_41 = "L8_41";
		public static string Queue_L8_42 = "L8_42";
		public static string Queue_L8_43 = "L8_43";
		public static string Queue_L8_44 = "L8_44";
		public static string Queue_L8_45 = "L8_45";
		public static string Queue_L8_46 = "L8_46";
		public static string Queue_L8_47 = "L8_47";
		public static string Queue_L8_48 = "L8_48";
		public static string Queue_L8_49 = "L8_49";
		public static string Queue_L8_50 = "L8_50";
		public static string Queue_L8_51 = "L8_51";
		public static string Queue_L8_52 = "L8_52";
		public static string Queue_L8_53 = "L8_53";
		public static string Queue_L8_54 = "L8_54";
		public static string Queue_L8_55 = "L8_55";
		public static string Queue_L8_56 = "L8_56";
		public static string Queue_L8_57 = "L8_57";
		public static string Queue_L8_58 = "L8_58";
		public static string Queue_L8_59 = "L8_59";
		public static string Queue_L8_60 = "L8_60";
		public static string Queue_L8_61 = "L8_61";
		public static string Queue_L8_62 = "L8_62";
		public static string Queue_L8_63 = "L8_63";
		public static string Queue_L8_64 = "L8_64";
		public static string Queue_L8_65 = "L8_65";
		public static string Queue_L8_66 = "L8_66";
		public static string Queue_L8_67 = "L8_67";
		public static string Queue_L8_68 = "L8_68";
		public static string Queue_L8_69 = "L8_69";
		public static string Queue_L8_70 = "L8_70";
		public static string Queue_L8_71 = "L8_71";
		public static string Queue_L8_72 = "L8_72";
		public static string Queue_L8_73 = "L8_73";
		public static string Queue_L8_74 = "L8_74";
		public static string Queue_L8_75 = "L8_75";
		public static string Queue_L8_76 = "L8_76";
		public static string Queue_L8_77 = "L8_77";
		public static string Queue_L8_78 = "L8_78";
		public static string Queue_L8_79 = "L8_79";
		public static string Queue_L8_80 = "L8_80";
		public static string Queue_L8_81 = "L8_81";
		public static string Queue_L8_82 = "L8_82";
		public static string Queue_L8_83 = "L8_83";
		public static string Queue_L8_84 = "L8_84";
		public static string Queue_L8_85 = "L8_85";
		public static string Queue_L8_86 = "L8_86";
		public static string Queue_L8_87 = "L8_87";
		public static string Queue_L8_88 = "L8_88";
		public static string Queue_L8_89 = "L8_89";
		/// <summary>
		/// L8_90 is the final queue key. Summing the runs gives 39 + 73 + 46 + 75 + 69 + 99 + 32 +
		/// 90 = 523 fields in the group.
		/// </summary>
		public static string Queue_L8_90 = "L8_90";


		/// <summary>
		/// The Level group has eight keys, level1 through level8, with single unpadded digits.
		/// These values differ from the PlanePath values further down, such as "level1" against
		/// "level01", so the two groups never share a string.
		/// </summary>
		public static string Level_level1 = "level1";
		public static string Level_level2 = "level2";
		public static string Level_level3 = "level3";
		public static string Level_level4 = "level4";
		public static string Level_level5 = "level5";
		public static string Level_level6 = "level6";
		public static string Level_level7 = "level7";
		public static string Level_level8 = "level8";


		/// <summary>
		/// This group holds a single field. As with every field here, the value is the name after
		/// the first underscore, "SmallEnemyList".
		/// </summary>
		public static string SmallList_SmallEnemyList = "SmallEnemyList";


		/// <summary>
		/// This group also holds a single field, with the value "MiddleEnemyList". No other field
		/// in the class shares this string.
		/// </summary>
		public static string MiddleList_MiddleEnemyList = "MiddleEnemyList";


		/// <summary>
		/// This group also holds a single field, with the value "BossEnemyList", in the same
		/// mixed-case style as the other list keys.
		/// </summary>
		public static string BossList_BossEnemyList = "BossEnemyList";


		/// <summary>
		/// The Score group has one field, and its value repeats the prefix, "Score". Matching is
		/// case-sensitive, so "score" does not equal it.
		/// </summary>
		public static string Score_Score = "Score";


		/// <summary>
		/// The PlanePath group has eight keys, level01 through level08, each with a two-digit
		/// zero-padded number. Ordinally, "level01" and "level1" first differ at index 5, where '0'
		/// sorts before '1'. These values therefore never equal the Level group's values, and
		/// within this group string order follows numeric order.
		/// </summary>
		public static string PlanePath_level01 = "level01";
		public static string PlanePath_level02 = "level02";
		public static string PlanePath_level03 = "level03";
		public static string PlanePath_level04 = "level04";
		public static string PlanePath_level05 = "level05";
		public static string PlanePath_level06 = "level06";
		public static string PlanePath_level07 = "level07";
		public static string PlanePath_level08 = "level08";


		/// <summary>
		/// The LevelPlane group has eight keys, level_plane1 through level_plane8. Each value
		/// contains its own underscore. The field name LevelPlane_level_plane1 maps to
		/// "level_plane1" only when it is cut at the first underscore; cutting it at the last
		/// underscore would leave "plane1".
		/// </summary>
		public static string LevelPlane_level_plane1 = "level_plane1";
		public static string LevelPlane_level_plane2 = "level_plane2";
		public static string LevelPlane_level_plane3 = "level_plane3";
		public static string LevelPlane_level_plane4 = "level_plane4";
		public static string LevelPlane_level_plane5 = "level_plane5";
		public static string LevelPlane_level_plane6 = "level_plane6";
		public static string LevelPlane_level_plane7 = "level_plane7";
		public static string LevelPlane_level_plane8 = "level_plane8";


		/// <summary>
		/// This group has three keys, Tower1 through Tower3, each starting with a capital T, which
		/// must be matched exactly as written.
		/// </summary>
		public static string TwoerEnemy_Tower1 = "Tower1";
		public static string TwoerEnemy_Tower2 = "Tower2";
		public static string TwoerEnemy_Tower3 = "Tower3";


		/// <summary>
		/// This is the last field, with the value "TwoerEnemyList". Like the other four list keys,
		/// it is the only field in its group, and its value is the field name after the first
		/// underscore, letter for letter.
		/// </summary>
		public static string TwoerList_TwoerEnemyList = "TwoerEnemyList";
	}
}
