/*
 * Exposes a run of double-valued fields on SalesPlanning. Each property is a thin pass-through to
 * one numbered slot of the business object. Getters read through BusinessObjectExtensions, using
 * GetPercent or GetDouble depending on the property, and setters hand the incoming double to Set
 * with the same slot number, so the paired getter reads back from the slot a setter wrote. This
 * class part holds no state of its own; storage and any conversion belong to the base object and
 * the extension helpers. Slots run without gaps from 342 to 427 in groups of 19 ordered Y, HY1,
 * HY2, Q1–Q4, M1–M12, with GetPercent and GetDouble groups alternating.
 */
using update.Crm.Extensions;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.BusinessObjects
{
	public partial class SalesPlanning : update.Crm.BusinessObjects.BusinessObjectBase
	{
		/// <summary>
		/// The file opens partway through a GetPercent group: M6 to M12 take slots 342 to 348, one
		/// slot per month, so Mn here sits at 336 + n.
		/// </summary>
		public double DiffPctPPY_ActualValM6
		{
			get
			{
				// Calling GetPercent rather than GetDouble is the only thing marking this slot as
				// a percentage. The slot is a double either way, so any rescaling, rounding or
				// empty-slot handling comes from that helper, not from this getter.
				return BusinessObjectExtensions.GetPercent(this, 342);
			}

			set
			{
				// The value goes to Set unchanged, so the setter does not reverse anything
				// GetPercent does on read. A set followed by a get returns the same number only if
				// that helper returns the stored value as it is.
				this.Set(342, value);
			}
		}
		public double DiffPctPPY_ActualValM7
		{
			get
			{
				// Months are independent slots and nothing here computes one month from another or
				// from a total, so M7 is read straight from 343.
				return BusinessObjectExtensions.GetPercent(this, 343);
			}

			set
			{
				this.Set(343, value);
			}
		}
		public double DiffPctPPY_ActualValM8
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 344);
			}

			set
			{
				this.Set(344, value);
			}
		}
		public double DiffPctPPY_ActualValM9
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 345);
			}

			set
			{
				this.Set(345, value);
			}
		}
		public double DiffPctPPY_ActualValM10
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 346);
			}

			set
			{
				this.Set(346, value);
			}
		}
		public double DiffPctPPY_ActualValM11
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 347);
			}

			set
			{
				this.Set(347, value);
			}
		}
		/// <summary>
		/// M12 at 348 closes the percent group, and the next slot, 349, starts a GetDouble group
		/// with its year figure.
		/// </summary>
		public double DiffPctPPY_ActualValM12
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 348);
			}

			set
			{
				this.Set(348, value);
			}
		}
		/// <summary>
		/// Begins a 19-slot GetDouble group at 349: Y is 349, HY1 is 350, HY2 is 351, Q1–Q4 are
		/// 352–355, and M1–M12 are 356–367.
		/// </summary>
		public double DiffPPY_ActualQtyY
		{
			get
			{
				// GetDouble reads the slot as a plain number; unlike the percent properties, no
				// percent helper sits between the slot and the caller.
				return BusinessObjectExtensions.GetDouble(this, 349);
			}

			set
			{
				// Slot numbers are literals, so reordering these properties in the file changes
				// nothing. Editing a number points the getter or setter at a different field, and
				// the getter and setter of one property have to keep the same number or writes and
				// reads drift apart.
				this.Set(349, value);
			}
		}
		public double DiffPPY_ActualQtyHY1
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 350);
			}

			set
			{
				this.Set(350, value);
			}
		}
		public double DiffPPY_ActualQtyHY2
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 351);
			}

			set
			{
				this.Set(351, value);
			}
		}
		/// <summary>
		/// Quarter slots follow the halves at 351 + k, so Q1 is 352 and Q4 is 355.
		/// </summary>
		public double DiffPPY_ActualQtyQ1
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 352);
			}

			set
			{
				this.Set(352, value);
			}
		}
		public double DiffPPY_ActualQtyQ2
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 353);
			}

			set
			{
				this.Set(353, value);
			}
		}
		public double DiffPPY_ActualQtyQ3
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 354);
			}

			set
			{
				this.Set(354, value);
			}
		}
		public double DiffPPY_ActualQtyQ4
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 355);
			}

			set
			{
				this.Set(355, value);
			}
		}
		/// <summary>
		/// Month slots in this group are 355 + n; for example, M1 is at 356, M6 at 361 and M12 at
		/// 367.
		/// </summary>
		public double DiffPPY_ActualQtyM1
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 356);
			}

			set
			{
				this.Set(356, value);
			}
		}
		public double DiffPPY_ActualQtyM2
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 357);
			}

			set
			{
				this.Set(357, value);
			}
		}
		public double DiffPPY_ActualQtyM3
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 358);
			}

			set
			{
				this.Set(358, value);
			}
		}
		public double DiffPPY_ActualQtyM4
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 359);
			}

			set
			{
				this.Set(359, value);
			}
		}
		public double DiffPPY_ActualQtyM5
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 360);
			}

			set
			{
				this.Set(360, value);
			}
		}
		public double DiffPPY_ActualQtyM6
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 361);
			}

			set
			{
				this.Set(361, value);
			}
		}
		public double DiffPPY_ActualQtyM7
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 362);
			}

			set
			{
				this.Set(362, value);
			}
		}
		public double DiffPPY_ActualQtyM8
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 363);
			}

			set
			{
				this.Set(363, value);
			}
		}
		public double DiffPPY_ActualQtyM9
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 364);
			}

			set
			{
				this.Set(364, value);
			}
		}
		public double DiffPPY_ActualQtyM10
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 365);
			}

			set
			{
				this.Set(365, value);
			}
		}
		public double DiffPPY_ActualQtyM11
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 366);
			}

			set
			{
				this.Set(366, value);
			}
		}
		public double DiffPPY_ActualQtyM12
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 367);
			}

			set
			{
				this.Set(367, value);
			}
		}
		/// <summary>
		/// Starts the next GetPercent group at 368, exactly 19 slots after 349, with the same Y,
		/// HY1, HY2, Q1–Q4, M1–M12 order ending with M12 on 386.
		/// </summary>
		public double DiffPctPPY_ActualQtyY
		{
			get
			{
				// The year percent at 368 is read independently of the year quantity at 349; no
				// code in this class derives one from the other.
				return BusinessObjectExtensions.GetPercent(this, 368);
			}

			set
			{
				this.Set(368, value);
			}
		}
		public double DiffPctPPY_ActualQtyHY1
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 369);
			}

			set
			{
				this.Set(369, value);
			}
		}
		public double DiffPctPPY_ActualQtyHY2
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 370);
			}

			set
			{
				this.Set(370, value);
			}
		}
		/// <summary>
		/// Quarter percent slots are 370 + k, so Q1 is 371 and Q4 is 374.
		/// </summary>
		public double DiffPctPPY_ActualQtyQ1
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 371);
			}

			set
			{
				this.Set(371, value);
			}
		}
		public double DiffPctPPY_ActualQtyQ2
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 372);
			}

			set
			{
				this.Set(372, value);
			}
		}
		public double DiffPctPPY_ActualQtyQ3
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 373);
			}

			set
			{
				this.Set(373, value);
			}
		}
		public double DiffPctPPY_ActualQtyQ4
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 374);
			}

			set
			{
				this.Set(374, value);
			}
		}
		/// <summary>
		/// Month percent slots in this group are 374 + n, running from M1 at 375 to M12 at 386.
		/// </summary>
		public double DiffPctPPY_ActualQtyM1
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 375);
			}

			set
			{
				this.Set(375, value);
			}
		}
		public double DiffPctPPY_ActualQtyM2
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 376);
			}

			set
			{
				this.Set(376, value);
			}
		}
		public double DiffPctPPY_ActualQtyM3
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 377);
			}

			set
			{
				this.Set(377, value);
			}
		}
		public double DiffPctPPY_ActualQtyM4
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 378);
			}

			set
			{
				this.Set(378, value);
			}
		}
		public double DiffPctPPY_ActualQtyM5
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 379);
			}

			set
			{
				this.Set(379, value);
			}
		}
		public double DiffPctPPY_ActualQtyM6
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 380);
			}

			set
			{
				this.Set(380, value);
			}
		}
		public double DiffPctPPY_ActualQtyM7
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 381);
			}

			set
			{
				this.Set(381, value);
			}
		}
		public double DiffPctPPY_ActualQtyM8
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 382);
			}

			set
			{
				this.Set(382, value);
			}
		}
		public double DiffPctPPY_ActualQtyM9
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 383);
			}

			set
			{
				this.Set(383, value);
			}
		}
		public double DiffPctPPY_ActualQtyM10
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 384);
			}

			set
			{
				this.Set(384, value);
			}
		}
		public double DiffPctPPY_ActualQtyM11
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 385);
			}

			set
			{
				this.Set(385, value);
			}
		}
		public double DiffPctPPY_ActualQtyM12
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 386);
			}

			set
			{
				this.Set(386, value);
			}
		}
		/// <summary>
		/// Slot 387, which is 368 + 19, opens another GetDouble group with the identical layout, so
		/// M1 is 394 and M12 is 405.
		/// </summary>
		public double DiffPY_ActualValY
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 387);
			}

			set
			{
				// As with every setter here, the double is passed through without checks, so
				// negative, zero or NaN values reach Set exactly as given.
				this.Set(387, value);
			}
		}
		public double DiffPY_ActualValHY1
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 388);
			}

			set
			{
				this.Set(388, value);
			}
		}
		public double DiffPY_ActualValHY2
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 389);
			}

			set
			{
				this.Set(389, value);
			}
		}
		public double DiffPY_ActualValQ1
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 390);
			}

			set
			{
				this.Set(390, value);
			}
		}
		public double DiffPY_ActualValQ2
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 391);
			}

			set
			{
				this.Set(391, value);
			}
		}
		public double DiffPY_ActualValQ3
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 392);
			}

			set
			{
				this.Set(392, value);
			}
		}
		public double DiffPY_ActualValQ4
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 393);
			}

			set
			{
				this.Set(393, value);
			}
		}
		/// <summary>
		/// Month slots in this group are 393 + n; for example, M1 is 394 and M12 is 405.
		/// </summary>
		public double DiffPY_ActualValM1
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 394);
			}

			set
			{
				this.Set(394, value);
			}
		}
		public double DiffPY_ActualValM2
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 395);
			}

			set
			{
				this.Set(395, value);
			}
		}
		public double DiffPY_ActualValM3
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 396);
			}

			set
			{
				this.Set(396, value);
			}
		}
		public double DiffPY_ActualValM4
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 397);
			}

			set
			{
				this.Set(397, value);
			}
		}
		public double DiffPY_ActualValM5
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 398);
			}

			set
			{
				this.Set(398, value);
			}
		}
		public double DiffPY_ActualValM6
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 399);
			}

			set
			{
				this.Set(399, value);
			}
		}
		public double DiffPY_ActualValM7
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 400);
			}

			set
			{
				this.Set(400, value);
			}
		}
		public double DiffPY_ActualValM8
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 401);
			}

			set
			{
				this.Set(401, value);
			}
		}
		public double DiffPY_ActualValM9
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 402);
			}

			set
			{
				this.Set(402, value);
			}
		}
		public double DiffPY_ActualValM10
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 403);
			}

			set
			{
				this.Set(403, value);
			}
		}
		public double DiffPY_ActualValM11
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 404);
			}

			set
			{
				this.Set(404, value);
			}
		}
		public double DiffPY_ActualValM12
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 405);
			}

			set
			{
				this.Set(405, value);
			}
		}
		/// <summary>
		/// Slot 406 begins the matching GetPercent group. Counting from it, Y is 406, Q1 is 409 and
		/// Mn is 412 + n, so M7 lands on 419.
		/// </summary>
		public double DiffPctPY_ActualValY
		{
			get
			{
				// Same read path as the other percent getters; only the slot number, 406,
				// distinguishes this property from its neighbours.
				return BusinessObjectExtensions.GetPercent(this, 406);
			}

			set
			{
				this.Set(406, value);
			}
		}
		public double DiffPctPY_ActualValHY1
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 407);
			}

			set
			{
				this.Set(407, value);
			}
		}
		public double DiffPctPY_ActualValHY2
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 408);
			}

			set
			{
				this.Set(408, value);
			}
		}
		public double DiffPctPY_ActualValQ1
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 409);
			}

			set
			{
				this.Set(409, value);
			}
		}
		public double DiffPctPY_ActualValQ2
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 410);
			}

			set
			{
				this.Set(410, value);
			}
		}
		public double DiffPctPY_ActualValQ3
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 411);
			}

			set
			{
				this.Set(411, value);
			}
		}
		public double DiffPctPY_ActualValQ4
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 412);
			}

			set
			{
				this.Set(412, value);
			}
		}
		public double DiffPctPY_ActualValM1
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 413);
			}

			set
			{
				this.Set(413, value);
			}
		}
		public double DiffPctPY_ActualValM2
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 414);
			}

			set
			{
				this.Set(414, value);
			}
		}
		public double DiffPctPY_ActualValM3
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 415);
			}

			set
			{
				this.Set(415, value);
			}
		}
		public double DiffPctPY_ActualValM4
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 416);
			}

			set
			{
				this.Set(416, value);
			}
		}
		public double DiffPctPY_ActualValM5
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 417);
			}

			set
			{
				this.Set(417, value);
			}
		}
		public double DiffPctPY_ActualValM6
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 418);
			}

			set
			{
				this.Set(418, value);
			}
		}
		public double DiffPctPY_ActualValM7
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 419);
			}

			set
			{
				this.Set(419, value);
			}
		}
		public double DiffPctPY_ActualValM8
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 420);
			}

			set
			{
				this.Set(420, value);
			}
		}
		public double DiffPctPY_ActualValM9
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 421);
			}

			set
			{
				this.Set(421, value);
			}
		}
		public double DiffPctPY_ActualValM10
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 422);
			}

			set
			{
				this.Set(422, value);
			}
		}
		public double DiffPctPY_ActualValM11
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 423);
			}

			set
			{
				this.Set(423, value);
			}
		}
		/// <summary>
		/// M12 at 424 ends this percent group, after which the numbering passes to a GetDouble
		/// group at 425.
		/// </summary>
		public double DiffPctPY_ActualValM12
		{
			get
			{
				return BusinessObjectExtensions.GetPercent(this, 424);
			}

			set
			{
				this.Set(424, value);
			}
		}
		/// <summary>
		/// Slot 425 begins a further GetDouble group; only its Y, HY1 and HY2 figures, at 425 to
		/// 427, have properties here.
		/// </summary>
		public double DiffPY_ActualQtyY
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 425);
			}

			set
			{
				this.Set(425, value);
			}
		}
		public double DiffPY_ActualQtyHY1
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 426);
			}

			set
			{
				this.Set(426, value);
			}
		}
		/// <summary>
		/// HY2 at 427 is the highest slot this class part touches. By the same layout, Q1 of this
		/// group would be 428.
		/// </summary>
		public double DiffPY_ActualQtyHY2
		{
			get
			{
				return BusinessObjectExtensions.GetDouble(this, 427);
			}

			set
			{
				this.Set(427, value);
			}
		}
	}
}
