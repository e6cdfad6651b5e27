/*
 * Fills two trajectory tables of 181 two-dimensional points each on the referenced gameController
 * from hard-coded coordinates, one long and one short. Start runs once when Unity starts this
 * component and calls the long loader, then the short one. Neither loader reads the other's table.
 * Each loader writes indices 0 through 180 of gc's array directly, so gc must be assigned and its
 * arrays must already hold at least 181 slots before Start. Both paths begin at (0, 0), with x
 * larger at every index than at the one before; y rises to a peak and then falls below zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does its work in Start only. There is no Update or other callback here, so afterwards the tables
/// keep the written values unless other code changes gc's arrays.
/// </summary>
public class cannonBallMotion : MonoBehaviour
{

	/// <summary>
	/// Must be assigned before Start runs, in the Inspector or by code. If it is null, the first
	/// write in LoadCannonBallLongData throws a NullReferenceException and Start ends there.
	/// Neither table is filled, because the short loader is never reached.
	/// </summary>
	public gameController gc;

	/// <summary>
	/// Public arrays that Unity serializes on this component. The loaders below write to gc's
	/// arrays of the same names, not to these, so these keep whatever the Inspector holds.
	/// </summary>
	public Vector2[] cannonBallLong;
	/// <summary>
	/// Like cannonBallLong above, this is not written by its loader, which targets
	/// gc.cannonBallShort instead.
	/// </summary>
	public Vector2[] cannonBallShort;
	

	/// <summary>
	/// Unity calls Start once, before this component's first frame update. Other scripts that read
	/// gc's tables in Awake, or in a Start that runs before this one, see them not yet filled.
	/// </summary>
	void Start()
	{
		// The long table loads first. If it throws, as with a null gc or an array shorter than
		// 181, the short table is not loaded either.
		LoadCannonBallLongData();
		// Reads nothing from the long table, so swapping these two calls changes only which table
		// is filled first.
		LoadCannonBallShortData();
	}

	/// <summary>
	/// Writes 181 samples, indices 0 to 180, into gc.cannonBallLong with one assignment per index
	/// and no loop or computation. The array must already exist with at least 181 slots, since this
	/// method neither creates nor resizes it. A caller stepping through the indices moves forward
	/// in x at every step while y rises and then falls.
	/// </summary>
	void LoadCannonBallLongData()
    {
		//Columna 0
		gc.cannonBallLong[0] = new Vector2(0, 0);
		// Indices 1 to 18 advance about 0.78 in x and 0.395 in y per index, close to one unit up
		// for two across. For example, index 1 at (0.779, 0.394) to index 12 at (9.362, 4.749) is
		// 11 steps of about 0.780 and 0.396.
		gc.cannonBallLong[1] = new Vector2(0.7788656f, 0.3944846f);
		gc.cannonBallLong[2] = new Vector2(1.5583f, 0.7894405f);
		gc.cannonBallLong[3] = new Vector2(2.3379f, 1.1845f);
		gc.cannonBallLong[4] = new Vector2(3.1176f, 1.5798f);
		gc.cannonBallLong[5] = new Vector2(3.8975f, 1.9752f);
		gc.cannonBallLong[6] = new Vector2(4.6775f, 2.3708f);
		gc.cannonBallLong[7] = new Vector2(5.4577f, 2.7666f);
		gc.cannonBallLong[8] = new Vector2(6.2381f, 3.1626f);
		gc.cannonBallLong[9] = new Vector2(7.0187f, 3.5588f);
		gc.cannonBallLong[10] = new Vector2(7.7995f, 3.9553f);
		gc.cannonBallLong[11] = new Vector2(8.5805f, 4.352f);
		gc.cannonBallLong[12] = new Vector2(9.3618f, 4.749f);

		// Steps stay near 0.78 by 0.40 up to index 18, then shrink toward index 20, which holds
		// the round point (15.5, 7.8). Indices 21 to 40 move about 0.603 in x and 0.199 in y each;
		// for example, 17.3137 - 16.7105 = 0.6032.
		gc.cannonBallLong[13] = new Vector2(10.1433f, 5.1463f);
		gc.cannonBallLong[14] = new Vector2(10.925f, 5.5438f);
		gc.cannonBallLong[15] = new Vector2(11.7068f, 5.9413f);
		gc.cannonBallLong[16] = new Vector2(12.4882f, 6.3384f);
		gc.cannonBallLong[17] = new Vector2(13.2683f, 6.734f);
		gc.cannonBallLong[18] = new Vector2(14.044f, 7.1248f);
		gc.cannonBallLong[19] = new Vector2(14.8051f, 7.4992f);
		gc.cannonBallLong[20] = new Vector2(15.5f, 7.8f);
		gc.cannonBallLong[21] = new Vector2(16.1072f, 8.0031f);
		gc.cannonBallLong[22] = new Vector2(16.7105f, 8.2019f);
		gc.cannonBallLong[23] = new Vector2(17.3137f, 8.4006f);
		gc.cannonBallLong[24] = new Vector2(17.917f, 8.5994f);
		gc.cannonBallLong[25] = new Vector2(18.5204f, 8.7983f);
		gc.cannonBallLong[26] = new Vector2(19.1239f, 8.9973f);
		gc.cannonBallLong[27] = new Vector2(19.7275f, 9.1965f);
		gc.cannonBallLong[28] = new Vector2(20.3313f, 9.3958f);
		gc.cannonBallLong[29] = new Vector2(20.9352f, 9.5953f);
		gc.cannonBallLong[30] = new Vector2(21.5393f, 9.795f);
		gc.cannonBallLong[31] = new Vector2(22.1435f, 9.9949f);
		gc.cannonBallLong[32] = new Vector2(22.7479f, 10.195f);
		gc.cannonBallLong[33] = new Vector2(23.3525f, 10.3953f);
		gc.cannonBallLong[34] = new Vector2(23.9572f, 10.5958f);
		gc.cannonBallLong[35] = new Vector2(24.562f, 10.7963f);
		gc.cannonBallLong[36] = new Vector2(25.1665f, 10.9965f);
		gc.cannonBallLong[37] = new Vector2(25.77f, 11.1956f);
		gc.cannonBallLong[38] = new Vector2(26.3703f, 11.391f);
		gc.cannonBallLong[39] = new Vector2(26.9597f, 11.5738f);
		gc.cannonBallLong[40] = new Vector2(27.5f, 11.7f);

		// From index 41 the climb flattens to about 0.472 in x and 0.048 in y per index. y peaks
		// at 12.6099 at index 59, and index 60 is the first lower value, at 12.6006.
		gc.cannonBallLong[41] = new Vector2(27.9753f, 11.7513f);
		gc.cannonBallLong[42] = new Vector2(28.4477f, 11.7993f);
		gc.cannonBallLong[43] = new Vector2(28.9201f, 11.8472f);
		gc.cannonBallLong[44] = new Vector2(29.3925f, 11.8952f);
		gc.cannonBallLong[45] = new Vector2(29.865f, 11.9433f);
		gc.cannonBallLong[46] = new Vector2(30.3376f, 11.9915f);
		gc.cannonBallLong[47] = new Vector2(30.8103f, 12.0398f);
		gc.cannonBallLong[48] = new Vector2(31.2831f, 12.0883f);
		gc.cannonBallLong[49] = new Vector2(31.7561f, 12.1369f);
		gc.cannonBallLong[50] = new Vector2(32.2292f, 12.1857f);
		gc.cannonBallLong[51] = new Vector2(32.7025f, 12.2346f);
		gc.cannonBallLong[52] = new Vector2(33.1759f, 12.2837f);
		gc.cannonBallLong[53] = new Vector2(33.6494f, 12.333f);
		gc.cannonBallLong[54] = new Vector2(34.123f, 12.3824f);
		gc.cannonBallLong[55] = new Vector2(34.5967f, 12.4318f);
		gc.cannonBallLong[56] = new Vector2(35.0702f, 12.481f);
		gc.cannonBallLong[57] = new Vector2(35.5429f, 12.5292f);
		gc.cannonBallLong[58] = new Vector2(36.013f, 12.5745f);
		gc.cannonBallLong[59] = new Vector2(36.4744f, 12.6099f);
		gc.cannonBallLong[60] = new Vector2(36.8969f, 12.6006f);
		// After the peak, indices 61 to 79 descend gently, about 0.369 forward and 0.073 down per
		// index, and reach the round point (44.2, 11.1) at index 80.
		gc.cannonBallLong[61] = new Vector2(37.2656f, 12.5277f);
		gc.cannonBallLong[62] = new Vector2(37.6345f, 12.455f);
		gc.cannonBallLong[63] = new Vector2(38.0035f, 12.3823f);
		gc.cannonBallLong[64] = new Vector2(38.3726f, 12.3097f);
		gc.cannonBallLong[65] = new Vector2(38.7417f, 12.2371f);
		gc.cannonBallLong[66] = new Vector2(39.1109f, 12.1646f);
		gc.cannonBallLong[67] = new Vector2(39.4802f, 12.0922f);
		gc.cannonBallLong[68] = new Vector2(39.8496f, 12.0199f);
		gc.cannonBallLong[69] = new Vector2(40.2191f, 11.9476f);
		gc.cannonBallLong[70] = new Vector2(40.5886f, 11.8754f);
		gc.cannonBallLong[71] = new Vector2(40.9582f, 11.8033f);
		gc.cannonBallLong[72] = new Vector2(41.3278f, 11.7313f);
		gc.cannonBallLong[73] = new Vector2(41.6974f, 11.6593f);
		gc.cannonBallLong[74] = new Vector2(42.067f, 11.5873f);
		gc.cannonBallLong[75] = new Vector2(42.4364f, 11.5152f);
		gc.cannonBallLong[76] = new Vector2(42.8052f, 11.4428f);
		gc.cannonBallLong[77] = new Vector2(43.1726f, 11.3695f);
		gc.cannonBallLong[78] = new Vector2(43.5365f, 11.294f);
		gc.cannonBallLong[79] = new Vector2(43.8898f, 11.2116f);
		gc.cannonBallLong[80] = new Vector2(44.2f, 11.1f);

		// Indices 81 to 89 fall more steeply, about 0.254 in x and 0.1997 in y per index, so y
		// drops from 10.95 to 9.35 over these nine entries.
		gc.cannonBallLong[81] = new Vector2(44.455f, 10.9486f);
		gc.cannonBallLong[82] = new Vector2(44.7087f, 10.75f);
		gc.cannonBallLong[83] = new Vector2(44.9624f, 10.5503f);
		gc.cannonBallLong[84] = new Vector2(45.2161f, 10.3506f);
		gc.cannonBallLong[85] = new Vector2(45.4698f, 10.1509f);
		gc.cannonBallLong[86] = new Vector2(45.7236f, 9.9512f);
		gc.cannonBallLong[87] = new Vector2(45.9774f, 9.7515f);
		gc.cannonBallLong[88] = new Vector2(46.2312f, 9.5519f);
		gc.cannonBallLong[89] = new Vector2(46.485f, 9.3523f);
		// Index 90 lies 0.545 further in x and 0.304 higher in y than index 89. From there the x
		// step shrinks steadily, from 0.274 at index 91 to about 0.12 by index 160, while the drop
		// in y grows from 0.17 to about 0.35 per index.
		gc.cannonBallLong[90] = new Vector2(47.0297f, 9.6559f);
		gc.cannonBallLong[91] = new Vector2(47.304f, 9.4867f);
		gc.cannonBallLong[92] = new Vector2(47.5765f, 9.3133f);
		gc.cannonBallLong[93] = new Vector2(47.8472f, 9.1359f);
		gc.cannonBallLong[94] = new Vector2(48.1161f, 8.9544f);
		gc.cannonBallLong[95] = new Vector2(48.383f, 8.769f);
		gc.cannonBallLong[96] = new Vector2(48.648f, 8.5797f);
		gc.cannonBallLong[97] = new Vector2(48.911f, 8.3867f);
		gc.cannonBallLong[98] = new Vector2(49.1719f, 8.19f);
		gc.cannonBallLong[99] = new Vector2(49.4308f, 7.9897f);
		gc.cannonBallLong[100] = new Vector2(49.6875f, 7.7858f);
		gc.cannonBallLong[101] = new Vector2(49.942f, 7.5786f);
		gc.cannonBallLong[102] = new Vector2(50.1943f, 7.368f);
		gc.cannonBallLong[103] = new Vector2(50.4443f, 7.1542f);
		gc.cannonBallLong[104] = new Vector2(50.692f, 6.9371f);
		gc.cannonBallLong[105] = new Vector2(50.9373f, 6.717f);
		gc.cannonBallLong[106] = new Vector2(51.1802f, 6.4939f);
		gc.cannonBallLong[107] = new Vector2(51.4206f, 6.2678f);
		gc.cannonBallLong[108] = new Vector2(51.6585f, 6.0389f);
		gc.cannonBallLong[109] = new Vector2(51.8938f, 5.8072f);
		gc.cannonBallLong[110] = new Vector2(52.1266f, 5.5728f);
		gc.cannonBallLong[111] = new Vector2(52.3566f, 5.3359f);
		gc.cannonBallLong[112] = new Vector2(52.584f, 5.0964f);
		gc.cannonBallLong[113] = new Vector2(52.8086f, 4.8545f);
		gc.cannonBallLong[114] = new Vector2(53.0304f, 4.6102f);
		gc.cannonBallLong[115] = new Vector2(53.2494f, 4.3637f);
		gc.cannonBallLong[116] = new Vector2(53.4655f, 4.115f);
		gc.cannonBallLong[117] = new Vector2(53.6787f, 3.8642f);
		gc.cannonBallLong[118] = new Vector2(53.8888f, 3.6114f);
		gc.cannonBallLong[119] = new Vector2(54.0959f, 3.3566f);
		// Index 120 holds the round point (54.3, 3.1), as do indices 20, 40, 80, 140 and 160 in
		// this table.
		gc.cannonBallLong[120] = new Vector2(54.3f, 3.1f);
		gc.cannonBallLong[121] = new Vector2(54.5008f, 2.8405f);
		gc.cannonBallLong[122] = new Vector2(54.6981f, 2.5769f);
		gc.cannonBallLong[123] = new Vector2(54.8921f, 2.3094f);
		gc.cannonBallLong[124] = new Vector2(55.0828f, 2.038f);
		gc.cannonBallLong[125] = new Vector2(55.2703f, 1.7629f);
		gc.cannonBallLong[126] = new Vector2(55.4547f, 1.4841f);
		gc.cannonBallLong[127] = new Vector2(55.636f, 1.2018f);
		gc.cannonBallLong[128] = new Vector2(55.8144f, 0.916f);
		gc.cannonBallLong[129] = new Vector2(55.9899f, 0.6268284f);
		gc.cannonBallLong[130] = new Vector2(56.1625f, 0.3343753f);
		// y changes sign here. Index 131 is still above zero at 0.0387, and index 132 is the first
		// negative sample at -0.26, so a test for y below zero first succeeds at index 132.
		gc.cannonBallLong[131] = new Vector2(56.3324f, 0.0387347f);
		gc.cannonBallLong[132] = new Vector2(56.4996f, -0.26f);
		gc.cannonBallLong[133] = new Vector2(56.6642f, -0.561734f);
		gc.cannonBallLong[134] = new Vector2(56.8263f, -0.866375f);
		gc.cannonBallLong[135] = new Vector2(56.9859f, -1.1738f);
		gc.cannonBallLong[136] = new Vector2(57.1432f, -1.484f);

		// Indices 137 to 160 keep falling faster, with the y step growing from about 0.313 to
		// 0.347 while the x step shrinks from 0.155 to 0.123, ending at (60.4, -9.5).
		gc.cannonBallLong[137] = new Vector2(57.2982f, -1.7968f);
		gc.cannonBallLong[138] = new Vector2(57.4509f, -2.1121f);
		gc.cannonBallLong[139] = new Vector2(57.6015f, -2.4299f);
		gc.cannonBallLong[140] = new Vector2(57.75f, -2.75f);
		gc.cannonBallLong[141] = new Vector2(57.8965f, -3.0724f);
		gc.cannonBallLong[142] = new Vector2(58.0411f, -3.3969f);
		gc.cannonBallLong[143] = new Vector2(58.1838f, -3.7235f);
		gc.cannonBallLong[144] = new Vector2(58.3248f, -4.052f);
		gc.cannonBallLong[145] = new Vector2(58.4641f, -4.3824f);
		gc.cannonBallLong[146] = new Vector2(58.6017f, -4.7146f);
		gc.cannonBallLong[147] = new Vector2(58.7378f, -5.0485f);
		gc.cannonBallLong[148] = new Vector2(58.8724f, -5.384f);
		gc.cannonBallLong[149] = new Vector2(59.0056f, -5.721f);
		gc.cannonBallLong[150] = new Vector2(59.1375f, -6.0594f);
		gc.cannonBallLong[151] = new Vector2(59.2681f, -6.3991f);
		gc.cannonBallLong[152] = new Vector2(59.3976f, -6.74f);
		gc.cannonBallLong[153] = new Vector2(59.526f, -7.0821f);
		gc.cannonBallLong[154] = new Vector2(59.6533f, -7.4251f);
		gc.cannonBallLong[155] = new Vector2(59.7797f, -7.7691f);
		gc.cannonBallLong[156] = new Vector2(59.9052f, -8.114f);
		gc.cannonBallLong[157] = new Vector2(60.0299f, -8.4596f);
		gc.cannonBallLong[158] = new Vector2(60.1539f, -8.8059f);
		gc.cannonBallLong[159] = new Vector2(60.2772f, -9.1527f);
		gc.cannonBallLong[160] = new Vector2(60.4f, -9.5f);

		// The last 20 samples start at (65.0527, -30.7547), which is 4.65 further in x and 21.25
		// lower in y than index 160. They then step about 0.074 to 0.081 in x and about 0.566 to
		// 0.557 down per index.
		gc.cannonBallLong[161] = new Vector2(65.052704f, -30.754671f);
		gc.cannonBallLong[162] = new Vector2(65.12642f, -31.320444f);
		gc.cannonBallLong[163] = new Vector2(65.19946f, -31.88702f);
		gc.cannonBallLong[164] = new Vector2(65.27216f, -32.453995f);
		gc.cannonBallLong[165] = new Vector2(65.34486f, -33.020966f);
		gc.cannonBallLong[166] = new Vector2(65.41789f, -33.587524f);
		gc.cannonBallLong[167] = new Vector2(65.49161f, -34.15327f);
		gc.cannonBallLong[168] = new Vector2(65.56634f, -34.717793f);
		gc.cannonBallLong[169] = new Vector2(65.64242f, -35.280693f);
		gc.cannonBallLong[170] = new Vector2(65.72019f, -35.841564f);
		gc.cannonBallLong[171] = new Vector2(65.8f, -36.399998f);
		gc.cannonBallLong[172] = new Vector2(65.880936f, -36.957104f);
		gc.cannonBallLong[173] = new Vector2(65.96187f, -37.514236f);
		gc.cannonBallLong[174] = new Vector2(66.0428f, -38.071365f);
		gc.cannonBallLong[175] = new Vector2(66.12372f, -38.628464f);
		gc.cannonBallLong[176] = new Vector2(66.20463f, -39.1855f);
		gc.cannonBallLong[177] = new Vector2(66.28553f, -39.742455f);
		gc.cannonBallLong[178] = new Vector2(66.36641f, -40.29929f);
		gc.cannonBallLong[179] = new Vector2(66.447266f, -40.855988f);
		// Final long-path sample, at (66.528, -41.4125), the largest x in either table. It is
		// about 2.17 times the short table's final x of 30.691.
		gc.cannonBallLong[180] = new Vector2(66.52811f, -41.412514f);




	}

	/// <summary>
	/// Fills gc.cannonBallShort the same way as the long loader: 181 hard-coded samples at indices
	/// 0 to 180, with the same need for an existing array of at least 181 slots. This path peaks
	/// lower, near y 3.11 at x 9.55. It ends at (30.69, -60.83), shorter in x than the long table
	/// but lower than its final y of -41.41.
	/// </summary>
	void LoadCannonBallShortData()
    {
		//Columna 0
		gc.cannonBallShort[0] = new Vector2(0, 0);
		// The first step is about 0.502 in x and 0.309 in y, steeper than the long table's first
		// step of 0.779 by 0.394. By index 3 at (1.5, 0.9), the rise per index is already
		// shrinking.
		gc.cannonBallShort[1] = new Vector2(0.5024716f, 0.30919844f);
		gc.cannonBallShort[2] = new Vector2(1.0058658f, 0.61895084f);
		gc.cannonBallShort[3] = new Vector2(1.5000007f, 0.8999996f);
		gc.cannonBallShort[4] = new Vector2(1.9796302f, 1.1361105f);
		gc.cannonBallShort[5] = new Vector2(2.4500003f, 1.3435179f);
		gc.cannonBallShort[6] = new Vector2(2.9166667f, 1.541666f);
		gc.cannonBallShort[7] = new Vector2(3.3833334f, 1.7398145f);
		gc.cannonBallShort[8] = new Vector2(3.8462963f, 1.9287038f);
		gc.cannonBallShort[9] = new Vector2(4.3f, 2.1000004f);
		gc.cannonBallShort[10] = new Vector2(4.739506f, 2.2487657f);
		gc.cannonBallShort[11] = new Vector2(5.1697526f, 2.3799384f);
		// Round values appear at several indices, such as 3 at (1.5, 0.9), 9 at (4.3, 2.1) and 12
		// at (5.6, 2.5).
		gc.cannonBallShort[12] = new Vector2(5.5999994f, 2.5f);

		gc.cannonBallShort[13] = new Vector2(6.04074f, 2.611111f);
		gc.cannonBallShort[14] = new Vector2(6.4814816f, 2.7111106f);
		gc.cannonBallShort[15] = new Vector2(6.9000006f, 2.7999992f);
		gc.cannonBallShort[16] = new Vector2(7.2777786f, 2.877777f);
		gc.cannonBallShort[17] = new Vector2(7.633334f, 2.9444442f);
		gc.cannonBallShort[18] = new Vector2(8.000001f, 3f);
		gc.cannonBallShort[19] = new Vector2(8.400001f, 3.0444446f);
		gc.cannonBallShort[20] = new Vector2(8.811111f, 3.077778f);
		gc.cannonBallShort[21] = new Vector2(9.2f, 3.1000004f);
		// This is the peak of the short path. Index 22 has the largest y, 3.1101856, between index
		// 21 at 3.1000004 and index 23 at 3.1092596.
		gc.cannonBallShort[22] = new Vector2(9.547839f, 3.1101856f);
		gc.cannonBallShort[23] = new Vector2(9.873456f, 3.1092596f);
		gc.cannonBallShort[24] = new Vector2(10.2f, 3.1000004f);
		gc.cannonBallShort[25] = new Vector2(10.537474f, 3.0846453f);
		gc.cannonBallShort[26] = new Vector2(10.875874f, 3.0609567f);
		gc.cannonBallShort[27] = new Vector2(11.208333f, 3.0249996f);
		gc.cannonBallShort[28] = new Vector2(11.531453f, 2.9756873f);
		gc.cannonBallShort[29] = new Vector2(11.848633f, 2.9141066f);
		gc.cannonBallShort[30] = new Vector2(12.163195f, 2.8395824f);
		gc.cannonBallShort[31] = new Vector2(12.47788f, 2.7494428f);
		gc.cannonBallShort[32] = new Vector2(12.7899475f, 2.6463594f);
		gc.cannonBallShort[33] = new Vector2(13.094502f, 2.537674f);
		gc.cannonBallShort[34] = new Vector2(13.388693f, 2.4265988f);
		gc.cannonBallShort[35] = new Vector2(13.675371f, 2.3099213f);
		gc.cannonBallShort[36] = new Vector2(13.958194f, 2.1853447f);
		gc.cannonBallShort[37] = new Vector2(14.237693f, 2.0508962f);
		gc.cannonBallShort[38] = new Vector2(14.513335f, 1.9085485f);
		gc.cannonBallShort[39] = new Vector2(14.787182f, 1.7619228f);
		gc.cannonBallShort[40] = new Vector2(15.0610285f, 1.6152968f);

		gc.cannonBallShort[41] = new Vector2(15.333078f, 1.464393f);
		// Index 42 holds (15.6, 1.3), and y is already falling by about 0.16 to 0.2 per index
		// around it.
		gc.cannonBallShort[42] = new Vector2(15.6f, 1.2999992f);
		gc.cannonBallShort[43] = new Vector2(15.8615465f, 1.1179693f);
		gc.cannonBallShort[44] = new Vector2(16.117964f, 0.9224494f);
		gc.cannonBallShort[45] = new Vector2(16.366667f, 0.7166672f);
		gc.cannonBallShort[46] = new Vector2(16.604218f, 0.49827766f);
		gc.cannonBallShort[47] = new Vector2(16.834053f, 0.26962578f);
		gc.cannonBallShort[48] = new Vector2(17.063889f, 0.040973663f);
		// y crosses zero between index 48 at 0.041 and index 49 at -0.181. The first negative
		// sample is therefore index 49, far earlier than index 132 in the long table.
		gc.cannonBallShort[49] = new Vector2(17.298456f, -0.18094014f);
		gc.cannonBallShort[50] = new Vector2(17.533024f, -0.40285414f);
		gc.cannonBallShort[51] = new Vector2(17.76111f, -0.63472176f);
		gc.cannonBallShort[52] = new Vector2(17.979406f, -0.8807652f);
		gc.cannonBallShort[53] = new Vector2(18.191221f, -1.1367623f);
		gc.cannonBallShort[54] = new Vector2(18.4f, -1.3999996f);
		gc.cannonBallShort[55] = new Vector2(18.60824f, -1.6694033f);
		gc.cannonBallShort[56] = new Vector2(18.813444f, -1.9460474f);
		gc.cannonBallShort[57] = new Vector2(19.011574f, -2.2304401f);
		gc.cannonBallShort[58] = new Vector2(19.198923f, -2.5253341f);
		gc.cannonBallShort[59] = new Vector2(19.379198f, -2.8279765f);
		gc.cannonBallShort[60] = new Vector2(19.559471f, -3.130619f);
		gc.cannonBallShort[61] = new Vector2(19.743868f, -3.4260077f);
		gc.cannonBallShort[62] = new Vector2(19.928263f, -3.7213964f);
		gc.cannonBallShort[63] = new Vector2(20.107368f, -4.030797f);
		gc.cannonBallShort[64] = new Vector2(20.277817f, -4.3642654f);
		gc.cannonBallShort[65] = new Vector2(20.442976f, -4.7117457f);
		gc.cannonBallShort[66] = new Vector2(20.607676f, -5.057081f);
		gc.cannonBallShort[67] = new Vector2(20.773378f, -5.3930993f);
		gc.cannonBallShort[68] = new Vector2(20.938623f, -5.726973f);
		gc.cannonBallShort[69] = new Vector2(21.103863f, -6.064064f);
		gc.cannonBallShort[70] = new Vector2(21.269104f, -6.401155f);
		gc.cannonBallShort[71] = new Vector2(21.434338f, -6.741463f);
		gc.cannonBallShort[72] = new Vector2(21.6f, -7.1000004f);
		gc.cannonBallShort[73] = new Vector2(21.770084f, -7.4915514f);
		gc.cannonBallShort[74] = new Vector2(21.940598f, -7.9013314f);
		// From index 75 to 84, every third index lands on a round point: (22.1, -8.3), (22.5,
		// -9.4), (22.9, -10.6) and (23.3, -11.8). x moves about 0.13 per index between them.
		gc.cannonBallShort[75] = new Vector2(22.1f, -8.3f);
		gc.cannonBallShort[76] = new Vector2(22.24074f, -8.67037f);
		gc.cannonBallShort[77] = new Vector2(22.37037f, -9.02963f);
		gc.cannonBallShort[78] = new Vector2(22.5f, -9.4f);
		gc.cannonBallShort[79] = new Vector2(22.633333f, -9.792592f);
		gc.cannonBallShort[80] = new Vector2(22.766666f, -10.196296f);
		gc.cannonBallShort[81] = new Vector2(22.9f, -10.599999f);
		gc.cannonBallShort[82] = new Vector2(23.033333f, -10.996296f);
		gc.cannonBallShort[83] = new Vector2(23.166666f, -11.392592f);
		gc.cannonBallShort[84] = new Vector2(23.3f, -11.8f);

		// Indices 85 to 122 keep descending faster, with the y drop per index growing from about
		// 0.43 to 0.54 while the x step falls from about 0.135 to 0.066.
		gc.cannonBallShort[85] = new Vector2(23.434877f, -12.226234f);
		gc.cannonBallShort[86] = new Vector2(23.569754f, -12.66358f);
		gc.cannonBallShort[87] = new Vector2(23.7f, -13.099999f);
		gc.cannonBallShort[88] = new Vector2(23.82374f, -13.529192f);
		gc.cannonBallShort[89] = new Vector2(23.94285f, -13.9574585f);
		gc.cannonBallShort[90] = new Vector2(24.058334f, -14.391666f);
		gc.cannonBallShort[91] = new Vector2(24.169676f, -14.835417f);
		gc.cannonBallShort[92] = new Vector2(24.277391f, -15.285108f);
		gc.cannonBallShort[93] = new Vector2(24.384027f, -15.736806f);
		gc.cannonBallShort[94] = new Vector2(24.490664f, -16.188503f);
		gc.cannonBallShort[95] = new Vector2(24.59622f, -16.642206f);
		gc.cannonBallShort[96] = new Vector2(24.7f, -17.1f);
		gc.cannonBallShort[97] = new Vector2(24.803036f, -17.562088f);
		gc.cannonBallShort[98] = new Vector2(24.904295f, -18.028267f);
		gc.cannonBallShort[99] = new Vector2(25f, -18.5f);
		gc.cannonBallShort[100] = new Vector2(25.086266f, -18.98071f);
		gc.cannonBallShort[101] = new Vector2(25.166975f, -19.466976f);
		gc.cannonBallShort[102] = new Vector2(25.25f, -19.95f);
		gc.cannonBallShort[103] = new Vector2(25.338427f, -20.425463f);
		gc.cannonBallShort[104] = new Vector2(25.429167f, -20.897684f);
		gc.cannonBallShort[105] = new Vector2(25.520834f, -21.370832f);
		gc.cannonBallShort[106] = new Vector2(25.614107f, -21.84451f);
		gc.cannonBallShort[107] = new Vector2(25.708307f, -22.31911f);
		gc.cannonBallShort[108] = new Vector2(25.8f, -22.8f);
		gc.cannonBallShort[109] = new Vector2(25.888323f, -23.288464f);
		gc.cannonBallShort[110] = new Vector2(25.974136f, -23.783216f);
		gc.cannonBallShort[111] = new Vector2(26.056597f, -24.285765f);
		gc.cannonBallShort[112] = new Vector2(26.134888f, -24.800339f);
		gc.cannonBallShort[113] = new Vector2(26.209826f, -25.322708f);
		gc.cannonBallShort[114] = new Vector2(26.283014f, -25.841694f);
		gc.cannonBallShort[115] = new Vector2(26.354574f, -26.35217f);
		gc.cannonBallShort[116] = new Vector2(26.424387f, -26.859266f);
		gc.cannonBallShort[117] = new Vector2(26.49371f, -27.367174f);
		gc.cannonBallShort[118] = new Vector2(26.563032f, -27.875084f);
		gc.cannonBallShort[119] = new Vector2(26.631865f, -28.38381f);
		gc.cannonBallShort[120] = new Vector2(26.7f, -28.9f);
		gc.cannonBallShort[121] = new Vector2(26.767132f, -29.428356f);
		gc.cannonBallShort[122] = new Vector2(26.833567f, -29.964178f);
		// From here the path is nearly straight, each step adding about 0.0667 to x and taking
		// about 0.533 from y. For example, index 123 at (26.9, -30.5), index 126 at (27.1, -32.1)
		// and index 129 at (27.3, -33.7) are three steps apart, each gap 0.2 across and 1.6 down.
		gc.cannonBallShort[123] = new Vector2(26.9f, -30.5f);
		gc.cannonBallShort[124] = new Vector2(26.966667f, -31.033333f);
		gc.cannonBallShort[125] = new Vector2(27.033333f, -31.566668f);
		gc.cannonBallShort[126] = new Vector2(27.1f, -32.100002f);
		gc.cannonBallShort[127] = new Vector2(27.166666f, -32.633335f);
		gc.cannonBallShort[128] = new Vector2(27.233334f, -33.166668f);
		gc.cannonBallShort[129] = new Vector2(27.3f, -33.7f);
		gc.cannonBallShort[130] = new Vector2(27.366705f, -34.23364f);
		gc.cannonBallShort[131] = new Vector2(27.43341f, -34.767277f);
		gc.cannonBallShort[132] = new Vector2(27.5f, -35.3f);
		gc.cannonBallShort[133] = new Vector2(27.566494f, -35.831955f);
		gc.cannonBallShort[134] = new Vector2(27.632988f, -36.363907f);
		gc.cannonBallShort[135] = new Vector2(27.699482f, -36.89586f);
		gc.cannonBallShort[136] = new Vector2(27.765976f, -37.427803f);

		// Indices 132 to 180 keep a near-constant step. Over those 48 steps x grows by 3.1912 and
		// y falls by 25.5298, about 0.0665 and 0.5319 per index, a slope of about 8 down for 1
		// across.
		gc.cannonBallShort[137] = new Vector2(27.832468f, -37.959747f);
		gc.cannonBallShort[138] = new Vector2(27.898962f, -38.491684f);
		gc.cannonBallShort[139] = new Vector2(27.965454f, -39.02362f);
		gc.cannonBallShort[140] = new Vector2(28.031944f, -39.555553f);
		gc.cannonBallShort[141] = new Vector2(28.098436f, -40.087482f);
		gc.cannonBallShort[142] = new Vector2(28.164927f, -40.619408f);
		gc.cannonBallShort[143] = new Vector2(28.231417f, -41.15133f);
		gc.cannonBallShort[144] = new Vector2(28.297907f, -41.68325f);
		gc.cannonBallShort[145] = new Vector2(28.364397f, -42.215164f);
		gc.cannonBallShort[146] = new Vector2(28.430885f, -42.747074f);
		gc.cannonBallShort[147] = new Vector2(28.497374f, -43.278984f);
		gc.cannonBallShort[148] = new Vector2(28.563862f, -43.810886f);
		gc.cannonBallShort[149] = new Vector2(28.63035f, -44.34279f);
		gc.cannonBallShort[150] = new Vector2(28.696836f, -44.874687f);
		gc.cannonBallShort[151] = new Vector2(28.763325f, -45.406578f);
		gc.cannonBallShort[152] = new Vector2(28.829811f, -45.93847f);
		gc.cannonBallShort[153] = new Vector2(28.896296f, -46.470356f);
		gc.cannonBallShort[154] = new Vector2(28.962782f, -47.00224f);
		gc.cannonBallShort[155] = new Vector2(29.029266f, -47.534115f);
		gc.cannonBallShort[156] = new Vector2(29.09575f, -48.06599f);
		gc.cannonBallShort[157] = new Vector2(29.162235f, -48.597862f);
		gc.cannonBallShort[158] = new Vector2(29.228718f, -49.12973f);
		gc.cannonBallShort[159] = new Vector2(29.295202f, -49.661594f);
		gc.cannonBallShort[160] = new Vector2(29.361685f, -50.193455f);
		gc.cannonBallShort[161] = new Vector2(29.428167f, -50.72531f);
		gc.cannonBallShort[162] = new Vector2(29.494648f, -51.257164f);
		gc.cannonBallShort[163] = new Vector2(29.561129f, -51.789013f);
		gc.cannonBallShort[164] = new Vector2(29.62761f, -52.320858f);
		gc.cannonBallShort[165] = new Vector2(29.69409f, -52.8527f);
		gc.cannonBallShort[166] = new Vector2(29.76057f, -53.384537f);
		gc.cannonBallShort[167] = new Vector2(29.82705f, -53.91637f);
		gc.cannonBallShort[168] = new Vector2(29.893528f, -54.4482f);
		gc.cannonBallShort[169] = new Vector2(29.960007f, -54.980026f);
		gc.cannonBallShort[170] = new Vector2(30.026484f, -55.51185f);
		gc.cannonBallShort[171] = new Vector2(30.092962f, -56.043667f);
		gc.cannonBallShort[172] = new Vector2(30.15944f, -56.575478f);
		gc.cannonBallShort[173] = new Vector2(30.225914f, -57.10729f);
		gc.cannonBallShort[174] = new Vector2(30.29239f, -57.639095f);
		gc.cannonBallShort[175] = new Vector2(30.358866f, -58.1709f);
		gc.cannonBallShort[176] = new Vector2(30.42534f, -58.702694f);
		gc.cannonBallShort[177] = new Vector2(30.491816f, -59.23449f);
		gc.cannonBallShort[178] = new Vector2(30.558289f, -59.766277f);
		gc.cannonBallShort[179] = new Vector2(30.624762f, -60.298065f);
		// Last short-path sample, at (30.691, -60.830). As in the long loader, nothing is written
		// beyond index 180.
		gc.cannonBallShort[180] = new Vector2(30.691235f, -60.829845f);


	}
}
