/*
 * Fills two tables of 2D points held by a shared gameController instance, once, when Unity starts
 * this component. Start calls LoadCannonBallLongData and then LoadCannonBallShortData. Each one
 * writes 181 fixed Vector2 values, indices 0 through 180, into the matching array on gc. Both
 * tables begin at the origin, rise to a highest y and then fall well below zero while x keeps
 * growing, so each traces a rising and falling arc. The long arc ends near x 66.5 and the short
 * one near x 30.7. Nothing here reads the tables back; the only shared state is gc's two arrays.
 */
using UnityEngine;

public class cannonBallMotionOld : MonoBehaviour {
	
	/// <summary>
	/// Every assignment in both loaders goes through gc, so it must be assigned before Start runs;
	/// if it is null, the first write throws NullReferenceException and neither table is filled.
	/// Its cannonBallLong and cannonBallShort arrays must already exist with length 181 or more. A
	/// shorter array throws IndexOutOfRangeException partway through, leaving the lower entries
	/// written and the rest as they were.
	/// </summary>
	public gameController gc;
	public Vector2[] cannonBallLong;
	public Vector2[] cannonBallShort;
	
	/// <summary>
	/// Unity calls Start once per instance, before the component's first frame update, so the
	/// tables are filled only once. The two loaders write separate arrays and do not depend on each
	/// other's results. An exception inside the long loader still ends Start before the short table
	/// is touched.
	/// </summary>
	private void Start(){
	    
		LoadCannonBallLongData();
		
        LoadCannonBallShortData();
		
	}
	
	/// <summary>
	/// Writes the long arc into gc.cannonBallLong by direct indexed assignment. This overwrites
	/// indices 0 to 180 and leaves any higher indices unchanged. Each float literal is rounded to
	/// the nearest single-precision value, so digits past about the seventh significant one make no
	/// difference to the stored point.
	/// </summary>
	void LoadCannonBallLongData(){
		// Index 0 is the origin, so every later entry is an offset from the start of the arc
		// rather than an absolute position.
		gc.cannonBallLong[0]= new Vector2(0.0000000f, 0.0000000f);
		
		// The first step moves about 1.04 in x and 0.53 in y. The next steps are close to even,
		// roughly 1.05 in x and 0.54 in y each, so the early climb is nearly a straight line with
		// a slope of about 0.51.
		gc.cannonBallLong[1]= new Vector2(1.040093456f, 0.527837336f);
		
		gc.cannonBallLong[2]= new Vector2(2.092768402f, 1.069610574f);
		
		gc.cannonBallLong[3]= new Vector2(3.15489907f, 1.621845475f);
		
		gc.cannonBallLong[4]= new Vector2(4.223358601f, 2.181067512f);
		
		gc.cannonBallLong[5]= new Vector2(5.295021468f, 2.743802472f);
		
		gc.cannonBallLong[6]= new Vector2(6.366761018f, 3.306576009f);
		
		gc.cannonBallLong[7]= new Vector2(7.435450736f, 3.8659134f);
		
		gc.cannonBallLong[8]= new Vector2(8.49796353f, 4.418340656f);
		
		gc.cannonBallLong[9]= new Vector2(9.551174113f, 4.960383368f);
		
		gc.cannonBallLong[10]= new Vector2(10.59195545f, 5.488567435f);
		
		gc.cannonBallLong[11]= new Vector2(11.61718149f, 5.999418018f);
		
		gc.cannonBallLong[12]= new Vector2(12.62372546f, 6.489460462f);
		
		gc.cannonBallLong[13]= new Vector2(13.60845888f, 6.955220901f);
		
		gc.cannonBallLong[14]= new Vector2(14.56826015f, 7.393225702f);
		
		gc.cannonBallLong[15]= new Vector2(15.49999982f, 7.799999f);
		
		// The spacing starts to shrink around here: from index 15 to 16, x grows by about 0.91 and
		// y by about 0.38, against 0.93 and 0.41 one step earlier, so the climb flattens toward
		// the top.
		gc.cannonBallLong[16]= new Vector2(16.4070216f, 8.179466069f);
		
		gc.cannonBallLong[17]= new Vector2(17.29528786f, 8.538399663f);
		
		gc.cannonBallLong[18]= new Vector2(18.16559986f, 8.877599958f);
		
		gc.cannonBallLong[19]= new Vector2(19.01875463f, 9.197865613f);
		
		gc.cannonBallLong[20]= new Vector2(19.85555536f, 9.500000222f);
		
		gc.cannonBallLong[21]= new Vector2(20.67679988f, 9.784800127f);
		
		gc.cannonBallLong[22]= new Vector2(21.48328787f, 10.05306581f);
		
		gc.cannonBallLong[23]= new Vector2(22.27582186f, 10.30559983f);
		
		gc.cannonBallLong[24]= new Vector2(23.0552f, 10.54320046f);
		
		gc.cannonBallLong[25]= new Vector2(23.82222042f, 10.7666672f);
		
		gc.cannonBallLong[26]= new Vector2(24.57768883f, 10.9768f);
		
		gc.cannonBallLong[27]= new Vector2(25.3224f, 11.17439955f);
		
		gc.cannonBallLong[28]= new Vector2(26.05715553f, 11.360268f);
		
		gc.cannonBallLong[29]= new Vector2(26.782755f, 11.5352009f);
		
		gc.cannonBallLong[30]= new Vector2(27.50000041f, 11.700001f);
		
		gc.cannonBallLong[31]= new Vector2(28.206518f, 11.85209f);
		
		gc.cannonBallLong[32]= new Vector2(28.89970366f, 11.98871163f);
		
		gc.cannonBallLong[33]= new Vector2(29.58000021f, 12.11040127f);
		
		gc.cannonBallLong[34]= new Vector2(30.24785206f, 12.21768952f);
		
		gc.cannonBallLong[35]= new Vector2(30.90370474f, 12.311111f);
		
		gc.cannonBallLong[36]= new Vector2(31.54800041f, 12.39120109f);
		
		gc.cannonBallLong[37]= new Vector2(32.18118719f, 12.45848863f);
		
		gc.cannonBallLong[38]= new Vector2(32.80370299f, 12.51351153f);
		
		gc.cannonBallLong[39]= new Vector2(33.41600012f, 12.55680076f);
		
		gc.cannonBallLong[40]= new Vector2(34.01851822f, 12.5888891f);
		
		gc.cannonBallLong[41]= new Vector2(34.61170554f, 12.61031152f);
		
		gc.cannonBallLong[42]= new Vector2(35.19599907f, 12.62159967f);
		
		// This is the highest point of the long arc. Its y of about 12.6233 is just above index 42
		// at 12.6216 and index 44 at 12.6159; y rises at every index up to here and falls at every
		// index after it.
		gc.cannonBallLong[43]= new Vector2(35.77185061f, 12.6232891f);
		
		gc.cannonBallLong[44]= new Vector2(36.33970281f, 12.61591148f);
		
		gc.cannonBallLong[45]= new Vector2(36.89999925f, 12.6f);
		
		gc.cannonBallLong[46]= new Vector2(37.45387f, 12.57345037f);
		
		gc.cannonBallLong[47]= new Vector2(38.00160225f, 12.534147f);
		
		gc.cannonBallLong[48]= new Vector2(38.54240036f, 12.482614f);
		
		gc.cannonBallLong[49]= new Vector2(39.07546556f, 12.41937147f);
		
		gc.cannonBallLong[50]= new Vector2(39.59999998f, 12.34493776f);
		
		gc.cannonBallLong[51]= new Vector2(40.11520157f, 12.25984041f);
		
		gc.cannonBallLong[52]= new Vector2(40.62026577f, 12.16459674f);
		
		gc.cannonBallLong[53]= new Vector2(41.11440124f, 12.05972966f);
		
		gc.cannonBallLong[54]= new Vector2(41.59679859f, 11.94576109f);
		
		gc.cannonBallLong[55]= new Vector2(42.066666f, 11.8232113f);
		
		gc.cannonBallLong[56]= new Vector2(42.52320018f, 11.69260118f);
		
		gc.cannonBallLong[57]= new Vector2(42.9655977f, 11.55445389f);
		
		gc.cannonBallLong[58]= new Vector2(43.39306618f, 11.40929f);
		
		gc.cannonBallLong[59]= new Vector2(43.8048f, 11.25763247f);
		
		// Past the peak, x keeps advancing but by less each step: about 0.395 from index 59 to 60
		// here, against more than 1.0 at the start, while y now drops by about 0.16 per step.
		gc.cannonBallLong[60]= new Vector2(44.20000068f, 11.10000045f);
		
		gc.cannonBallLong[61]= new Vector2(44.58553731f, 10.93506219f);
		
		gc.cannonBallLong[62]= new Vector2(44.96874016f, 10.76127055f);
		
		gc.cannonBallLong[63]= new Vector2(45.3495f, 10.57881992f);
		
		gc.cannonBallLong[64]= new Vector2(45.72770265f, 10.38791f);
		
		gc.cannonBallLong[65]= new Vector2(46.10324f, 10.18873542f);
		
		gc.cannonBallLong[66]= new Vector2(46.4759979f, 9.981494067f);
		
		gc.cannonBallLong[67]= new Vector2(46.84587f, 9.76638318f);
		
		gc.cannonBallLong[68]= new Vector2(47.21274f, 9.543598959f);
		
		gc.cannonBallLong[69]= new Vector2(47.5765f, 9.313340175f);
		
		gc.cannonBallLong[70]= new Vector2(47.93704f, 9.075802983f);
		
		gc.cannonBallLong[71]= new Vector2(48.29424f, 8.831183337f);
		
		gc.cannonBallLong[72]= new Vector2(48.648f, 8.579680318f);
		
		gc.cannonBallLong[73]= new Vector2(48.9982028f, 8.32148909f);
		
		gc.cannonBallLong[74]= new Vector2(49.34474f, 8.05680785f);
		
		gc.cannonBallLong[75]= new Vector2(49.6875f, 7.785833895f);
		
		gc.cannonBallLong[76]= new Vector2(50.02637f, 7.508763f);
		
		gc.cannonBallLong[77]= new Vector2(50.36124f, 7.225792917f);
		
		gc.cannonBallLong[78]= new Vector2(50.69200119f, 6.937120619f);
		
		gc.cannonBallLong[79]= new Vector2(51.01853628f, 6.642943f);
		
		gc.cannonBallLong[80]= new Vector2(51.34073986f, 6.343457f);
		
		gc.cannonBallLong[81]= new Vector2(51.65850067f, 6.038860189f);
		
		gc.cannonBallLong[82]= new Vector2(51.971703f, 5.729349491f);
		
		gc.cannonBallLong[83]= new Vector2(52.28024f, 5.415121657f);
		
		gc.cannonBallLong[84]= new Vector2(52.58399954f, 5.096373584f);
		
		gc.cannonBallLong[85]= new Vector2(52.88287115f, 4.773302836f);
		
		gc.cannonBallLong[86]= new Vector2(53.17674294f, 4.446106209f);
		
		gc.cannonBallLong[87]= new Vector2(53.46549931f, 4.11498f);
		
		gc.cannonBallLong[88]= new Vector2(53.74903957f, 3.7801228f);
		
		gc.cannonBallLong[89]= new Vector2(54.02724f, 3.441730476f);
		
		gc.cannonBallLong[90]= new Vector2(54.30000014f, 3.1000004f);
		
		gc.cannonBallLong[91]= new Vector2(54.56691678f, 2.753037453f);
		
		gc.cannonBallLong[92]= new Vector2(54.82779262f, 2.398963174f);
		
		gc.cannonBallLong[93]= new Vector2(55.08279915f, 2.0380003f);
		
		gc.cannonBallLong[94]= new Vector2(55.33212f, 1.6703707f);
		
		gc.cannonBallLong[95]= new Vector2(55.57592375f, 1.2962966f);
		
		gc.cannonBallLong[96]= new Vector2(55.81439941f, 0.9160003f);
		
		gc.cannonBallLong[97]= new Vector2(56.04771758f, 0.52970403f);
		
		gc.cannonBallLong[98]= new Vector2(56.27605875f, 0.137629929f);
		
		// y first goes below zero here. Index 98 sits about 0.14 above the starting height and
		// index 99 about 0.26 below it, so the arc passes back through the height of index 0
		// between these two samples.
		gc.cannonBallLong[99]= new Vector2(56.49959968f, -0.25999972f);
		
		gc.cannonBallLong[100]= new Vector2(56.71851876f, -0.662962709f);
		
		gc.cannonBallLong[101]= new Vector2(56.93299099f, -1.071036743f);
		
		gc.cannonBallLong[102]= new Vector2(57.1432002f, -1.4839997f);
		
		gc.cannonBallLong[103]= new Vector2(57.34932f, -1.9016294f);
		
		gc.cannonBallLong[104]= new Vector2(57.55152471f, -2.323703527f);
		
		gc.cannonBallLong[105]= new Vector2(57.75000069f, -2.749999794f);
		
		gc.cannonBallLong[106]= new Vector2(57.94491639f, -3.1802962f);
		
		gc.cannonBallLong[107]= new Vector2(58.13645961f, -3.61437f);
		
		gc.cannonBallLong[108]= new Vector2(58.32479985f, -4.052f);
		
		gc.cannonBallLong[109]= new Vector2(58.51011739f, -4.492962809f);
		
		gc.cannonBallLong[110]= new Vector2(58.69259319f, -4.937037f);
		
		gc.cannonBallLong[111]= new Vector2(58.87240175f, -5.384f);
		
		gc.cannonBallLong[112]= new Vector2(59.0497179f, -5.833629492f);
		
		gc.cannonBallLong[113]= new Vector2(59.22472396f, -6.2857037f);
		
		gc.cannonBallLong[114]= new Vector2(59.39759938f, -6.739999943f);
		
		gc.cannonBallLong[115]= new Vector2(59.56851582f, -7.196296f);
		
		gc.cannonBallLong[116]= new Vector2(59.73765953f, -7.654370261f);
		
		gc.cannonBallLong[117]= new Vector2(59.90519697f, -8.11399955f);
		
		gc.cannonBallLong[118]= new Vector2(60.0713159f, -8.574962983f);
		
		gc.cannonBallLong[119]= new Vector2(60.23618856f, -9.037036978f);
		
		// The x step is down to about 0.164 here but stays positive. x grows at every index of the
		// table, so each x value appears only once and the points are ordered left to right.
		gc.cannonBallLong[120]= new Vector2(60.39999938f, -9.499999814f);
		
		gc.cannonBallLong[121]= new Vector2(60.56127f, -9.965505391f);
		
		gc.cannonBallLong[122]= new Vector2(60.71852556f, -10.43524994f);
		
		gc.cannonBallLong[123]= new Vector2(60.87191f, -10.90908752f);
		
		gc.cannonBallLong[124]= new Vector2(61.02157532f, -11.3868681f);
		
		gc.cannonBallLong[125]= new Vector2(61.16767f, -11.86843744f);
		
		gc.cannonBallLong[126]= new Vector2(61.31035241f, -12.35364668f);
		
		gc.cannonBallLong[127]= new Vector2(61.44976083f, -12.842347f);
		
		gc.cannonBallLong[128]= new Vector2(61.586056f, -13.33438828f);
		
		gc.cannonBallLong[129]= new Vector2(61.71938f, -13.82961723f);
		
		gc.cannonBallLong[130]= new Vector2(61.84988756f, -14.32788738f);
		
		gc.cannonBallLong[131]= new Vector2(61.97772861f, -14.82904407f);
		
		gc.cannonBallLong[132]= new Vector2(62.103058f, -15.33294075f);
		
		gc.cannonBallLong[133]= new Vector2(62.22601705f, -15.8394256f);
		
		gc.cannonBallLong[134]= new Vector2(62.34675971f, -16.34834913f);
		
		gc.cannonBallLong[135]= new Vector2(62.46543924f, -16.85955877f);
		
		gc.cannonBallLong[136]= new Vector2(62.582203f, -17.37290632f);
		
		gc.cannonBallLong[137]= new Vector2(62.69720124f, -17.88824044f);
		
		gc.cannonBallLong[138]= new Vector2(62.81059f, -18.40541042f);
		
		gc.cannonBallLong[139]= new Vector2(62.92251f, -18.92426875f);
		
		gc.cannonBallLong[140]= new Vector2(63.03311466f, -19.44466244f);
		
		gc.cannonBallLong[141]= new Vector2(63.14256f, -19.96643933f);
		
		gc.cannonBallLong[142]= new Vector2(63.25098694f, -20.48945411f);
		
		gc.cannonBallLong[143]= new Vector2(63.35855406f, -21.01355393f);
		
		gc.cannonBallLong[144]= new Vector2(63.465412f, -21.53858801f);
		
		gc.cannonBallLong[145]= new Vector2(63.57170508f, -22.06440496f);
		
		gc.cannonBallLong[146]= new Vector2(63.67758558f, -22.5908583f);
		
		gc.cannonBallLong[147]= new Vector2(63.78320451f, -23.11779378f);
		
		gc.cannonBallLong[148]= new Vector2(63.88871352f, -23.64506255f);
		
		gc.cannonBallLong[149]= new Vector2(63.994263f, -24.17251622f);
		
		// By this point x advances only about 0.11 per step while y drops about 0.53. The path
		// falls roughly five units for each unit of x, far steeper than the slope of about 0.5 it
		// rose at.
		gc.cannonBallLong[150]= new Vector2(64.0999986f, -24.70000046f);
		
		gc.cannonBallLong[151]= new Vector2(64.20357271f, -25.23021242f);
		
		gc.cannonBallLong[152]= new Vector2(64.30271676f, -25.76568425f);
		
		gc.cannonBallLong[153]= new Vector2(64.39781102f, -26.30600691f);
		
		gc.cannonBallLong[154]= new Vector2(64.48917331f, -26.8507767f);
		
		gc.cannonBallLong[155]= new Vector2(64.577133f, -27.39958763f);
		
		gc.cannonBallLong[156]= new Vector2(64.66205343f, -27.95203631f);
		
		gc.cannonBallLong[157]= new Vector2(64.74424775f, -28.50771681f);
		
		gc.cannonBallLong[158]= new Vector2(64.82406868f, -29.06622469f);
		
		gc.cannonBallLong[159]= new Vector2(64.90187321f, -29.62715745f);
		
		gc.cannonBallLong[160]= new Vector2(64.97796913f, -30.19010699f);
		
		gc.cannonBallLong[161]= new Vector2(65.052704f, -30.75467054f);
		
		gc.cannonBallLong[162]= new Vector2(65.12641949f, -31.32044375f);
		
		gc.cannonBallLong[163]= new Vector2(65.19946f, -31.88701981f);
		
		gc.cannonBallLong[164]= new Vector2(65.27215778f, -32.45399541f);
		
		gc.cannonBallLong[165]= new Vector2(65.34485963f, -33.02096618f);
		
		gc.cannonBallLong[166]= new Vector2(65.41788714f, -33.58752441f);
		
		gc.cannonBallLong[167]= new Vector2(65.49161324f, -34.15326959f);
		
		gc.cannonBallLong[168]= new Vector2(65.56634f, -34.71779269f);
		
		gc.cannonBallLong[169]= new Vector2(65.64242f, -35.28069306f);
		
		gc.cannonBallLong[170]= new Vector2(65.72019001f, -35.84156445f);
		
		gc.cannonBallLong[171]= new Vector2(65.80000031f, -36.39999968f);
		
		// From index 171 on, the steps are nearly uniform, with x growing by about 0.081 and y
		// falling by about 0.557 each time, so the last ten samples lie almost on a straight line.
		gc.cannonBallLong[172]= new Vector2(65.88093661f, -36.95710391f);
		
		gc.cannonBallLong[173]= new Vector2(65.96186739f, -37.51423589f);
		
		gc.cannonBallLong[174]= new Vector2(66.04279957f, -38.0713652f);
		
		gc.cannonBallLong[175]= new Vector2(66.12371847f, -38.62846358f);
		
		gc.cannonBallLong[176]= new Vector2(66.20463f, -39.18549887f);
		
		gc.cannonBallLong[177]= new Vector2(66.28553021f, -39.74245533f);
		
		gc.cannonBallLong[178]= new Vector2(66.36640924f, -40.29929028f);
		
		gc.cannonBallLong[179]= new Vector2(66.44726291f, -40.85598753f);
		
		// Index 180 is the last entry written, at about (66.53, -41.41). That is about 54 below
		// the peak at index 43 and about 41 below the starting height.
		gc.cannonBallLong[180]= new Vector2(66.52811246f, -41.41251392f);
	}
	
	/// <summary>
	/// Writes the short arc into gc.cannonBallShort in the same way, over the same index range of 0
	/// to 180, so any index valid for one table is valid for the other. The short arc covers much
	/// less ground, ending near x 30.7 against 66.5 for the long one.
	/// </summary>
	void LoadCannonBallShortData(){
		// Starting at the origin puts both tables in the same frame, so points at the same index
		// in each are measured from the same start.
		gc.cannonBallShort[0]= new Vector2(0.0000000f, 0.0000000f);
		
		// The first step is about 0.50 in x and 0.31 in y. That is roughly half the long table's
		// first x step, with a steeper start: about 0.62 of rise per unit of x against about 0.51.
		gc.cannonBallShort[1]= new Vector2(0.502471615f, 0.309198439f);
		
		gc.cannonBallShort[2]= new Vector2(1.005865821f, 0.618950839f);
		
		gc.cannonBallShort[3]= new Vector2(1.500000686f, 0.8999996f);
		
		gc.cannonBallShort[4]= new Vector2(1.979630216f, 1.136110503f);
		
		gc.cannonBallShort[5]= new Vector2(2.450000294f, 1.343517932f);
		
		gc.cannonBallShort[6]= new Vector2(2.916666683f, 1.541666046f);
		
		gc.cannonBallShort[7]= new Vector2(3.383333424f, 1.739814540f);
		
		gc.cannonBallShort[8]= new Vector2(3.846296343f, 1.928703753f);
		
		gc.cannonBallShort[9]= new Vector2(4.299999971f, 2.100000428f);
		
		gc.cannonBallShort[10]= new Vector2(4.739506128f, 2.248765657f);
		
		gc.cannonBallShort[11]= new Vector2(5.169752592f, 2.3799384f);
		
		gc.cannonBallShort[12]= new Vector2(5.599999446f, 2.5f);
		
		gc.cannonBallShort[13]= new Vector2(6.04074f, 2.611111f);
		
		gc.cannonBallShort[14]= new Vector2(6.481481578f, 2.711110647f);
		
		gc.cannonBallShort[15]= new Vector2(6.900000665f, 2.799999169f);
		
		gc.cannonBallShort[16]= new Vector2(7.2777786f, 2.87777696f);
		
		gc.cannonBallShort[17]= new Vector2(7.633334f, 2.9444442f);
		
		gc.cannonBallShort[18]= new Vector2(8.000001332f, 3f);
		
		// The spacing here is less regular than in the long table. From index 17 to 18, x grows by
		// about 0.367, and from 18 to 19 by about 0.400, so step lengths do not shrink smoothly
		// from one index to the next.
		gc.cannonBallShort[19]= new Vector2(8.400001333f, 3.0444446f);
		
		gc.cannonBallShort[20]= new Vector2(8.811110793f, 3.077778f);
		
		gc.cannonBallShort[21]= new Vector2(9.2f, 3.100000294f);
		
		// The short arc peaks at this index with y about 3.110, just above index 21 at 3.100 and
		// index 23 at 3.109. Its top is about a quarter of the long arc's 12.62 and comes at index
		// 22 rather than 43.
		gc.cannonBallShort[22]= new Vector2(9.547839297f, 3.110185541f);
		
		gc.cannonBallShort[23]= new Vector2(9.873455571f, 3.109259635f);
		
		gc.cannonBallShort[24]= new Vector2(10.19999975f, 3.100000417f);
		
		gc.cannonBallShort[25]= new Vector2(10.53747389f, 3.0846453f);
		
		gc.cannonBallShort[26]= new Vector2(10.87587369f, 3.060956674f);
		
		gc.cannonBallShort[27]= new Vector2(11.20833301f, 3.02499964f);
		
		gc.cannonBallShort[28]= new Vector2(11.53145299f, 2.975687257f);
		
		gc.cannonBallShort[29]= new Vector2(11.84863262f, 2.914106587f);
		
		gc.cannonBallShort[30]= new Vector2(12.16319486f, 2.839582414f);
		
		gc.cannonBallShort[31]= new Vector2(12.47788f, 2.749442836f);
		
		gc.cannonBallShort[32]= new Vector2(12.78994757f, 2.646359387f);
		
		gc.cannonBallShort[33]= new Vector2(13.09450225f, 2.537674f);
		
		gc.cannonBallShort[34]= new Vector2(13.38869294f, 2.426598805f);
		
		gc.cannonBallShort[35]= new Vector2(13.67537079f, 2.309921332f);
		
		gc.cannonBallShort[36]= new Vector2(13.95819413f, 2.185344706f);
		
		gc.cannonBallShort[37]= new Vector2(14.23769253f, 2.050896221f);
		
		gc.cannonBallShort[38]= new Vector2(14.51333468f, 1.908548475f);
		
		gc.cannonBallShort[39]= new Vector2(14.78718196f, 1.76192283f);
		
		gc.cannonBallShort[40]= new Vector2(15.06102845f, 1.615296782f);
		
		gc.cannonBallShort[41]= new Vector2(15.33307776f, 1.464393f);
		
		gc.cannonBallShort[42]= new Vector2(15.6f, 1.2999992f);
		
		gc.cannonBallShort[43]= new Vector2(15.86154652f, 1.117969298f);
		
		gc.cannonBallShort[44]= new Vector2(16.11796398f, 0.922449423f);
		
		gc.cannonBallShort[45]= new Vector2(16.36666735f, 0.716667227f);
		
		gc.cannonBallShort[46]= new Vector2(16.604218f, 0.498277667f);
		
		gc.cannonBallShort[47]= new Vector2(16.83405285f, 0.26962578f);
		
		gc.cannonBallShort[48]= new Vector2(17.06388874f, 0.040973663f);
		
		// y first goes below zero here. Index 48 sits about 0.04 above the starting height and
		// index 49 about 0.18 below it, so the short arc returns to its starting height about half
		// as far into the table as the long one does.
		gc.cannonBallShort[49]= new Vector2(17.29845556f, -0.18094014f);
		
		gc.cannonBallShort[50]= new Vector2(17.53302448f, -0.40285414f);
		
		gc.cannonBallShort[51]= new Vector2(17.76110957f, -0.63472176f);
		
		gc.cannonBallShort[52]= new Vector2(17.97940634f, -0.880765204f);
		
		gc.cannonBallShort[53]= new Vector2(18.19122101f, -1.136762309f);
		
		gc.cannonBallShort[54]= new Vector2(18.40000018f, -1.3999996f);
		
		gc.cannonBallShort[55]= new Vector2(18.60824f, -1.669403298f);
		
		gc.cannonBallShort[56]= new Vector2(18.81344436f, -1.946047443f);
		
		gc.cannonBallShort[57]= new Vector2(19.01157408f, -2.230440099f);
		
		gc.cannonBallShort[58]= new Vector2(19.19892305f, -2.525334058f);
		
		gc.cannonBallShort[59]= new Vector2(19.37919841f, -2.827976535f);
		
		gc.cannonBallShort[60]= new Vector2(19.559471f, -3.130619f);
		
		gc.cannonBallShort[61]= new Vector2(19.7438681f, -3.4260077f);
		
		gc.cannonBallShort[62]= new Vector2(19.92826279f, -3.7213964f);
		
		gc.cannonBallShort[63]= new Vector2(20.10736752f, -4.030797f);
		
		gc.cannonBallShort[64]= new Vector2(20.27781622f, -4.364265228f);
		
		gc.cannonBallShort[65]= new Vector2(20.44297589f, -4.7117457f);
		
		gc.cannonBallShort[66]= new Vector2(20.60767574f, -5.05708108f);
		
		gc.cannonBallShort[67]= new Vector2(20.77337784f, -5.393099465f);
		
		gc.cannonBallShort[68]= new Vector2(20.93862337f, -5.726973f);
		
		gc.cannonBallShort[69]= new Vector2(21.103863f, -6.064063928f);
		
		gc.cannonBallShort[70]= new Vector2(21.26910429f, -6.401154861f);
		
		gc.cannonBallShort[71]= new Vector2(21.43433783f, -6.741463f);
		
		gc.cannonBallShort[72]= new Vector2(21.6000003f, -7.1000004f);
		
		gc.cannonBallShort[73]= new Vector2(21.77008401f, -7.491551373f);
		
		gc.cannonBallShort[74]= new Vector2(21.94059826f, -7.901331358f);
		
		gc.cannonBallShort[75]= new Vector2(22.10000033f, -8.299999789f);
		
		gc.cannonBallShort[76]= new Vector2(22.24074087f, -8.670370341f);
		
		gc.cannonBallShort[77]= new Vector2(22.37037026f, -9.02963f);
		
		gc.cannonBallShort[78]= new Vector2(22.5000001f, -9.399999888f);
		
		gc.cannonBallShort[79]= new Vector2(22.633333f, -9.792592031f);
		
		gc.cannonBallShort[80]= new Vector2(22.766666f, -10.19629581f);
		
		gc.cannonBallShort[81]= new Vector2(22.90000017f, -10.59999937f);
		
		gc.cannonBallShort[82]= new Vector2(23.03333364f, -10.99629616f);
		
		gc.cannonBallShort[83]= new Vector2(23.16666673f, -11.392592f);
		
		gc.cannonBallShort[84]= new Vector2(23.30000038f, -11.80000013f);
		
		gc.cannonBallShort[85]= new Vector2(23.43487731f, -12.22623443f);
		
		gc.cannonBallShort[86]= new Vector2(23.56975449f, -12.66358018f);
		
		gc.cannonBallShort[87]= new Vector2(23.69999981f, -13.099999f);
		
		gc.cannonBallShort[88]= new Vector2(23.82373998f, -13.52919221f);
		
		gc.cannonBallShort[89]= new Vector2(23.94285037f, -13.9574585f);
		
		// Mid-descent, x advances about 0.115 per step while y falls about 0.43. For example,
		// index 89 to 90 moves from about (23.94, -13.96) to (24.06, -14.39).
		gc.cannonBallShort[90]= new Vector2(24.05833375f, -14.39166641f);
		
		gc.cannonBallShort[91]= new Vector2(24.16967647f, -14.83541679f);
		
		gc.cannonBallShort[92]= new Vector2(24.27739054f, -15.28510797f);
		
		gc.cannonBallShort[93]= new Vector2(24.38402706f, -15.73680592f);
		
		gc.cannonBallShort[94]= new Vector2(24.49066405f, -16.18850327f);
		
		gc.cannonBallShort[95]= new Vector2(24.59621964f, -16.64220619f);
		
		gc.cannonBallShort[96]= new Vector2(24.70000088f, -17.10000038f);
		
		gc.cannonBallShort[97]= new Vector2(24.8030368f, -17.56208801f);
		
		gc.cannonBallShort[98]= new Vector2(24.90429462f, -18.02826691f);
		
		gc.cannonBallShort[99]= new Vector2(25.00000048f, -18.5f);
		
		gc.cannonBallShort[100]= new Vector2(25.0862658f, -18.98071f);
		
		gc.cannonBallShort[101]= new Vector2(25.16697511f, -19.46697617f);
		
		gc.cannonBallShort[102]= new Vector2(25.25000031f, -19.95f);
		
		gc.cannonBallShort[103]= new Vector2(25.33842749f, -20.42546272f);
		
		gc.cannonBallShort[104]= new Vector2(25.42916664f, -20.89768398f);
		
		gc.cannonBallShort[105]= new Vector2(25.5208339f, -21.37083244f);
		
		gc.cannonBallShort[106]= new Vector2(25.61410713f, -21.84450912f);
		
		gc.cannonBallShort[107]= new Vector2(25.70830645f, -22.31911f);
		
		gc.cannonBallShort[108]= new Vector2(25.80000042f, -22.79999924f);
		
		gc.cannonBallShort[109]= new Vector2(25.88832302f, -23.28846383f);
		
		gc.cannonBallShort[110]= new Vector2(25.97413635f, -23.78321648f);
		
		gc.cannonBallShort[111]= new Vector2(26.0565967f, -24.28576469f);
		
		gc.cannonBallShort[112]= new Vector2(26.13488884f, -24.80033875f);
		
		gc.cannonBallShort[113]= new Vector2(26.20982552f, -25.32270813f);
		
		gc.cannonBallShort[114]= new Vector2(26.28301392f, -25.84169388f);
		
		gc.cannonBallShort[115]= new Vector2(26.35457361f, -26.35217f);
		
		gc.cannonBallShort[116]= new Vector2(26.42438698f, -26.85926628f);
		
		gc.cannonBallShort[117]= new Vector2(26.49371f, -27.36717415f);
		
		gc.cannonBallShort[118]= new Vector2(26.56303215f, -27.87508392f);
		
		gc.cannonBallShort[119]= new Vector2(26.63186455f, -28.38381004f);
		
		gc.cannonBallShort[120]= new Vector2(26.7000008f, -28.89999962f);
		
		gc.cannonBallShort[121]= new Vector2(26.76713181f, -29.42835617f);
		
		gc.cannonBallShort[122]= new Vector2(26.83356667f, -29.964178f);
		
		// From index 123 the samples are almost evenly spaced. Index 123 to 126 moves (0.2, -1.6)
		// in total, which is about (0.067, -0.533) per step, and later steps stay near (0.0665,
		// -0.532).
		gc.cannonBallShort[123]= new Vector2(26.9f, -30.5f);
		
		gc.cannonBallShort[124]= new Vector2(26.96666717f, -31.03333282f);
		
		gc.cannonBallShort[125]= new Vector2(27.03333282f, -31.56666756f);
		
		gc.cannonBallShort[126]= new Vector2(27.1f, -32.10000229f);
		
		gc.cannonBallShort[127]= new Vector2(27.166666f, -32.63333511f);
		
		gc.cannonBallShort[128]= new Vector2(27.23333359f, -33.16666794f);
		
		gc.cannonBallShort[129]= new Vector2(27.29999924f, -33.70000076f);
		
		gc.cannonBallShort[130]= new Vector2(27.36670494f, -34.23364f);
		
		gc.cannonBallShort[131]= new Vector2(27.43341f, -34.76727676f);
		
		gc.cannonBallShort[132]= new Vector2(27.5f, -35.29999924f);
		
		gc.cannonBallShort[133]= new Vector2(27.56649399f, -35.83195496f);
		
		gc.cannonBallShort[134]= new Vector2(27.6329879f, -36.36390686f);
		
		gc.cannonBallShort[135]= new Vector2(27.6994816f, -36.8958602f);
		
		gc.cannonBallShort[136]= new Vector2(27.76597595f, -37.427803f);
		
		gc.cannonBallShort[137]= new Vector2(27.83246803f, -37.95974731f);
		
		gc.cannonBallShort[138]= new Vector2(27.89896202f, -38.49168396f);
		
		gc.cannonBallShort[139]= new Vector2(27.96545410f, -39.02362061f);
		
		gc.cannonBallShort[140]= new Vector2(28.03194427f, -39.55555344f);
		
		gc.cannonBallShort[141]= new Vector2(28.09843636f, -40.08748245f);
		
		gc.cannonBallShort[142]= new Vector2(28.1649265f, -40.61940765f);
		
		gc.cannonBallShort[143]= new Vector2(28.23141670f, -41.15133f);
		
		gc.cannonBallShort[144]= new Vector2(28.29790688f, -41.68325043f);
		
		gc.cannonBallShort[145]= new Vector2(28.36439705f, -42.21516418f);
		
		gc.cannonBallShort[146]= new Vector2(28.43088531f, -42.74707413f);
		
		gc.cannonBallShort[147]= new Vector2(28.49737358f, -43.27898407f);
		
		gc.cannonBallShort[148]= new Vector2(28.56386185f, -43.81088638f);
		
		gc.cannonBallShort[149]= new Vector2(28.63035011f, -44.34279f);
		
		gc.cannonBallShort[150]= new Vector2(28.69683647f, -44.87468719f);
		
		gc.cannonBallShort[151]= new Vector2(28.76332474f, -45.40657806f);
		
		gc.cannonBallShort[152]= new Vector2(28.82981110f, -45.93847f);
		
		gc.cannonBallShort[153]= new Vector2(28.896296f, -46.47035599f);
		
		gc.cannonBallShort[154]= new Vector2(28.962782f, -47.00224f);
		
		gc.cannonBallShort[155]= new Vector2(29.02926636f, -47.53411484f);
		
		gc.cannonBallShort[156]= new Vector2(29.09575f, -48.06599f);
		
		gc.cannonBallShort[157]= new Vector2(29.16223526f, -48.59786224f);
		
		gc.cannonBallShort[158]= new Vector2(29.2287178f, -49.12973022f);
		
		gc.cannonBallShort[159]= new Vector2(29.295202f, -49.66159439f);
		
		// Near the end of the short table, x grows by only about 0.0665 for every 0.532 that y
		// falls. The path drops eight units for each unit of x, steeper than the long table's end
		// slope of about seven.
		gc.cannonBallShort[160]= new Vector2(29.36168480f, -50.19345474f);
		
		gc.cannonBallShort[161]= new Vector2(29.42816734f, -50.72531f);
		
		gc.cannonBallShort[162]= new Vector2(29.49464798f, -51.25716400f);
		
		gc.cannonBallShort[163]= new Vector2(29.56112862f, -51.78901291f);
		
		gc.cannonBallShort[164]= new Vector2(29.62761f, -52.32085800f);
		
		gc.cannonBallShort[165]= new Vector2(29.69409f, -52.85269928f);
		
		gc.cannonBallShort[166]= new Vector2(29.76057f, -53.38453674f);
		
		gc.cannonBallShort[167]= new Vector2(29.82705f, -53.91637039f);
		
		gc.cannonBallShort[168]= new Vector2(29.89352798f, -54.44820023f);
		
		gc.cannonBallShort[169]= new Vector2(29.96000671f, -54.98002625f);
		
		gc.cannonBallShort[170]= new Vector2(30.02648354f, -55.51185f);
		
		gc.cannonBallShort[171]= new Vector2(30.09296227f, -56.04366684f);
		
		gc.cannonBallShort[172]= new Vector2(30.15944f, -56.57547760f);
		
		gc.cannonBallShort[173]= new Vector2(30.2259140f, -57.10729027f);
		
		gc.cannonBallShort[174]= new Vector2(30.29239f, -57.63909531f);
		
		gc.cannonBallShort[175]= new Vector2(30.35886574f, -58.17089844f);
		
		gc.cannonBallShort[176]= new Vector2(30.42534065f, -58.70269394f);
		
		gc.cannonBallShort[177]= new Vector2(30.49181557f, -59.23449f);
		
		gc.cannonBallShort[178]= new Vector2(30.55828857f, -59.76627731f);
		
		gc.cannonBallShort[179]= new Vector2(30.624762f, -60.29806519f);
		
		// Index 180 ends at about (30.69, -60.83), some 63.9 below the short arc's peak. It ends
		// lower than the long table's final y of about -41.41 because the short arc begins
		// descending at index 22 rather than 43 and so spends more samples falling.
		gc.cannonBallShort[180]= new Vector2(30.69123459f, -60.8298454f);
	}
}
