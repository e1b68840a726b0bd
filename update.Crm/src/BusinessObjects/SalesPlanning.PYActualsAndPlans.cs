/*
 * Exposes double-valued properties on SalesPlanning, each backed by a numbered slot that the
 * getter reads through GetDouble and the setter writes through Set. The properties hold no fields
 * of their own, so their values live wherever the base object keeps those slots, and any code that
 * reads the same index sees the same number. The indices run from 174 to 255 with no gaps or
 * repeats. They are grouped by name prefix into PPY actual quantities, then PY approximate, actual
 * and planned values and quantities.
 */
namespace update.Crm.BusinessObjects
{
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Extensions;

  /// <summary>
  /// Represents a sales planning data
  /// </summary>
  public partial class SalesPlanning : BusinessObjectBase
  {
    #region Public Properties with getter and setter

    /// <summary>
    /// The PPY_ActualQty group fills slots 174 to 186: Q4 comes first, then M1 to M12 at 175 to
    /// 186. A month's slot is therefore 174 plus its month number, for example M7 at 181.
    /// </summary>
    public double PPY_ActualQtyQ4
    {
      // Getter and setter must name the same index; if only one of them is changed, the property
      // would write one slot and read back another.
      get { return this.GetDouble(174); }
      // No check runs in the property itself, so any limit on the stored value would have to come
      // from Set.
      set { this.Set(174, value); }
    }
    public double PPY_ActualQtyM1
    {
      get { return this.GetDouble(175); }
      set { this.Set(175, value); }
    }
    public double PPY_ActualQtyM2
    {
      get { return this.GetDouble(176); }
      set { this.Set(176, value); }
    }
    public double PPY_ActualQtyM3
    {
      get { return this.GetDouble(177); }
      set { this.Set(177, value); }
    }
    public double PPY_ActualQtyM4
    {
      get { return this.GetDouble(178); }
      set { this.Set(178, value); }
    }
    public double PPY_ActualQtyM5
    {
      get { return this.GetDouble(179); }
      set { this.Set(179, value); }
    }
    public double PPY_ActualQtyM6
    {
      get { return this.GetDouble(180); }
      set { this.Set(180, value); }
    }
    public double PPY_ActualQtyM7
    {
      get { return this.GetDouble(181); }
      set { this.Set(181, value); }
    }
    public double PPY_ActualQtyM8
    {
      get { return this.GetDouble(182); }
      set { this.Set(182, value); }
    }
    public double PPY_ActualQtyM9
    {
      get { return this.GetDouble(183); }
      set { this.Set(183, value); }
    }
    public double PPY_ActualQtyM10
    {
      get { return this.GetDouble(184); }
      set { this.Set(184, value); }
    }
    public double PPY_ActualQtyM11
    {
      get { return this.GetDouble(185); }
      set { this.Set(185, value); }
    }
    public double PPY_ActualQtyM12
    {
      get { return this.GetDouble(186); }
      set { this.Set(186, value); }
    }
    /// <summary>
    /// PY_ApproxVal sits alone at 187, between the PPY quantities and the PY actual values. Every
    /// index is written out by hand, so inserting a property anywhere shifts nothing automatically.
    /// </summary>
    public double PY_ApproxVal
    {
      get { return this.GetDouble(187); }
      set { this.Set(187, value); }
    }
    /// <summary>
    /// The PY_ActualVal block takes 19 consecutive slots, 188 to 206, in the order Y, HY1, HY2, Q1
    /// to Q4, then M1 to M12. M1 therefore lands at 188 + 7 = 195 and M12 at 195 + 11 = 206.
    /// </summary>
    public double PY_ActualValY
    {
      get { return this.GetDouble(188); }
      set { this.Set(188, value); }
    }
    public double PY_ActualValHY1
    {
      get { return this.GetDouble(189); }
      set { this.Set(189, value); }
    }
    public double PY_ActualValHY2
    {
      get { return this.GetDouble(190); }
      set { this.Set(190, value); }
    }
    /// <summary>
    /// Quarters follow the two HY slots, so Q1 is 188 + 3 = 191 and Q4 is 194.
    /// </summary>
    public double PY_ActualValQ1
    {
      get { return this.GetDouble(191); }
      set { this.Set(191, value); }
    }
    public double PY_ActualValQ2
    {
      get { return this.GetDouble(192); }
      set { this.Set(192, value); }
    }
    public double PY_ActualValQ3
    {
      get { return this.GetDouble(193); }
      set { this.Set(193, value); }
    }
    public double PY_ActualValQ4
    {
      get { return this.GetDouble(194); }
      set { this.Set(194, value); }
    }
    public double PY_ActualValM1
    {
      get { return this.GetDouble(195); }
      set { this.Set(195, value); }
    }
    public double PY_ActualValM2
    {
      get { return this.GetDouble(196); }
      set { this.Set(196, value); }
    }
    public double PY_ActualValM3
    {
      get { return this.GetDouble(197); }
      set { this.Set(197, value); }
    }
    public double PY_ActualValM4
    {
      get { return this.GetDouble(198); }
      set { this.Set(198, value); }
    }
    public double PY_ActualValM5
    {
      get { return this.GetDouble(199); }
      set { this.Set(199, value); }
    }
    public double PY_ActualValM6
    {
      get { return this.GetDouble(200); }
      set { this.Set(200, value); }
    }
    public double PY_ActualValM7
    {
      get { return this.GetDouble(201); }
      set { this.Set(201, value); }
    }
    public double PY_ActualValM8
    {
      get { return this.GetDouble(202); }
      set { this.Set(202, value); }
    }
    public double PY_ActualValM9
    {
      get { return this.GetDouble(203); }
      set { this.Set(203, value); }
    }
    public double PY_ActualValM10
    {
      get { return this.GetDouble(204); }
      set { this.Set(204, value); }
    }
    public double PY_ActualValM11
    {
      get { return this.GetDouble(205); }
      set { this.Set(205, value); }
    }
    public double PY_ActualValM12
    {
      get { return this.GetDouble(206); }
      set { this.Set(206, value); }
    }
    /// <summary>
    /// PY_ApproxQty at 207 mirrors PY_ApproxVal at 187: each stands just before its block of actual
    /// figures.
    /// </summary>
    public double PY_ApproxQty
    {
      get { return this.GetDouble(207); }
      set { this.Set(207, value); }
    }
    /// <summary>
    /// The PY_ActualQty block repeats the 19-slot layout of the actual values 20 slots later, from
    /// 208 to 226. Each quantity index is the matching value index plus 20, for example
    /// PY_ActualValQ3 at 193 and PY_ActualQtyQ3 at 213.
    /// </summary>
    public double PY_ActualQtyY
    {
      get { return this.GetDouble(208); }
      set { this.Set(208, value); }
    }
    /// <summary>
    /// HY1 and HY2 sit right after Y in each 19-slot block, here at 209 and 210.
    /// </summary>
    public double PY_ActualQtyHY1
    {
      get { return this.GetDouble(209); }
      set { this.Set(209, value); }
    }
    public double PY_ActualQtyHY2
    {
      get { return this.GetDouble(210); }
      set { this.Set(210, value); }
    }
    public double PY_ActualQtyQ1
    {
      get { return this.GetDouble(211); }
      set { this.Set(211, value); }
    }
    public double PY_ActualQtyQ2
    {
      get { return this.GetDouble(212); }
      set { this.Set(212, value); }
    }
    public double PY_ActualQtyQ3
    {
      get { return this.GetDouble(213); }
      set { this.Set(213, value); }
    }
    public double PY_ActualQtyQ4
    {
      get { return this.GetDouble(214); }
      set { this.Set(214, value); }
    }
    /// <summary>
    /// Monthly quantities start at 215, seven slots after Y at 208, the same offset used in every
    /// 19-slot block here.
    /// </summary>
    public double PY_ActualQtyM1
    {
      get { return this.GetDouble(215); }
      set { this.Set(215, value); }
    }
    public double PY_ActualQtyM2
    {
      get { return this.GetDouble(216); }
      set { this.Set(216, value); }
    }
    public double PY_ActualQtyM3
    {
      get { return this.GetDouble(217); }
      set { this.Set(217, value); }
    }
    public double PY_ActualQtyM4
    {
      get { return this.GetDouble(218); }
      set { this.Set(218, value); }
    }
    public double PY_ActualQtyM5
    {
      get { return this.GetDouble(219); }
      set { this.Set(219, value); }
    }
    public double PY_ActualQtyM6
    {
      get { return this.GetDouble(220); }
      set { this.Set(220, value); }
    }
    public double PY_ActualQtyM7
    {
      get { return this.GetDouble(221); }
      set { this.Set(221, value); }
    }
    public double PY_ActualQtyM8
    {
      get { return this.GetDouble(222); }
      set { this.Set(222, value); }
    }
    public double PY_ActualQtyM9
    {
      get { return this.GetDouble(223); }
      set { this.Set(223, value); }
    }
    public double PY_ActualQtyM10
    {
      get { return this.GetDouble(224); }
      set { this.Set(224, value); }
    }
    public double PY_ActualQtyM11
    {
      get { return this.GetDouble(225); }
      set { this.Set(225, value); }
    }
    public double PY_ActualQtyM12
    {
      get { return this.GetDouble(226); }
      set { this.Set(226, value); }
    }
    /// <summary>
    /// PY_PlannedVal starts directly after the last actual quantity and again uses 19 slots, from
    /// 227 to 245, in the same Y, HY, Q, M order. A planned value index equals the matching actual
    /// value index plus 39, for example M1 at 195 + 39 = 234 and Q1 at 191 + 39 = 230.
    /// </summary>
    public double PY_PlannedValY
    {
      get { return this.GetDouble(227); }
      set { this.Set(227, value); }
    }
    public double PY_PlannedValHY1
    {
      get { return this.GetDouble(228); }
      set { this.Set(228, value); }
    }
    public double PY_PlannedValHY2
    {
      get { return this.GetDouble(229); }
      set { this.Set(229, value); }
    }
    /// <summary>
    /// Q1 here is 227 + 3 = 230, following the same rule as the actual blocks.
    /// </summary>
    public double PY_PlannedValQ1
    {
      get { return this.GetDouble(230); }
      set { this.Set(230, value); }
    }
    public double PY_PlannedValQ2
    {
      get { return this.GetDouble(231); }
      set { this.Set(231, value); }
    }
    public double PY_PlannedValQ3
    {
      get { return this.GetDouble(232); }
      set { this.Set(232, value); }
    }
    public double PY_PlannedValQ4
    {
      get { return this.GetDouble(233); }
      set { this.Set(233, value); }
    }
    public double PY_PlannedValM1
    {
      get { return this.GetDouble(234); }
      set { this.Set(234, value); }
    }
    public double PY_PlannedValM2
    {
      get { return this.GetDouble(235); }
      set { this.Set(235, value); }
    }
    public double PY_PlannedValM3
    {
      get { return this.GetDouble(236); }
      set { this.Set(236, value); }
    }
    public double PY_PlannedValM4
    {
      get { return this.GetDouble(237); }
      set { this.Set(237, value); }
    }
    public double PY_PlannedValM5
    {
      get { return this.GetDouble(238); }
      set { this.Set(238, value); }
    }
    public double PY_PlannedValM6
    {
      get { return this.GetDouble(239); }
      set { this.Set(239, value); }
    }
    public double PY_PlannedValM7
    {
      get { return this.GetDouble(240); }
      set { this.Set(240, value); }
    }
    public double PY_PlannedValM8
    {
      get { return this.GetDouble(241); }
      set { this.Set(241, value); }
    }
    public double PY_PlannedValM9
    {
      get { return this.GetDouble(242); }
      set { this.Set(242, value); }
    }
    public double PY_PlannedValM10
    {
      get { return this.GetDouble(243); }
      set { this.Set(243, value); }
    }
    public double PY_PlannedValM11
    {
      get { return this.GetDouble(244); }
      set { this.Set(244, value); }
    }
    public double PY_PlannedValM12
    {
      get { return this.GetDouble(245); }
      set { this.Set(245, value); }
    }
    /// <summary>
    /// PY_PlannedQty begins at 246, 19 past the start of the planned values, and uses the same
    /// order. Its properties end at M3, which sits at 246 + 9 = 255.
    /// </summary>
    public double PY_PlannedQtyY  
    {
      get { return this.GetDouble(246); }
      set { this.Set(246, value); }
    }
    public double PY_PlannedQtyHY1
    {
      get { return this.GetDouble(247); }
      set { this.Set(247, value); }
    }
    public double PY_PlannedQtyHY2
    {
      get { return this.GetDouble(248); }
      set { this.Set(248, value); }
    }
    /// <summary>
    /// Quarters run from 249 to 252, that is 246 + 3 up to 246 + 6.
    /// </summary>
    public double PY_PlannedQtyQ1
    {
      get { return this.GetDouble(249); }
      set { this.Set(249, value); }
    }
    public double PY_PlannedQtyQ2
    {
      get { return this.GetDouble(250); }
      set { this.Set(250, value); }
    }
    public double PY_PlannedQtyQ3
    {
      get { return this.GetDouble(251); }
      set { this.Set(251, value); }
    }
    public double PY_PlannedQtyQ4
    {
      get { return this.GetDouble(252); }
      set { this.Set(252, value); }
    }
    /// <summary>
    /// Months follow the pattern of the other blocks: M1 is 246 + 7 = 253, M2 is 254 and M3 is 255.
    /// </summary>
    public double PY_PlannedQtyM1
    {
      get { return this.GetDouble(253); }
      set { this.Set(253, value); }
    }
    public double PY_PlannedQtyM2
    {
      get { return this.GetDouble(254); }
      set { this.Set(254, value); }
    }
    /// <summary>
    /// Indices are literal numbers, so a property added after this one needs a number not already
    /// taken by any property here. 256 is the next free value in this sequence.
    /// </summary>
    public double PY_PlannedQtyM3
    {
      get { return this.GetDouble(255); }
      set { this.Set(255, value); }
    }
    #endregion
  }
}
