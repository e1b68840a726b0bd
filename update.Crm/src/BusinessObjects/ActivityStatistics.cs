namespace update.Crm.BusinessObjects
{
    #region using

    using update.Lib.Contracts.Services;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using System;
    using System.CodeDom.Compiler;
    using update.Crm.Extensions;
    using update.Lib;
    using System.Diagnostics.CodeAnalysis;

    #endregion

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("AX")]
    public class ActivityStatistics : BusinessObjectBase
    {
        #region Properties: Custom

        public int PercentComplete
        {
            get
            {
                var ret = 0;
                if (this.GetInt32((int)ActivityStatisticsFieldsType.TotalPtsTarg) > 0)
                {
                    ret = (int)Math.Ceiling(this.GetPercent((int)ActivityStatisticsFieldsType.TotalPtsPerc));
                }
                else
                {
                    int iWorkOrderOpenAct = this.GetInt32((int)ActivityStatisticsFieldsType.WorkOrderOpenAct);
                    int iDenominator = this.GetInt32((int)ActivityStatisticsFieldsType.TotalAct) +
                                        this.GetInt32((int)ActivityStatisticsFieldsType.TotalMailAct) +
                                        iWorkOrderOpenAct +
                                        this.GetInt32((int)ActivityStatisticsFieldsType.WorkOrderDoneAct);

                    if (iDenominator <= 0)
                    {
                        return ret;
                    }

                    int iResponseAct = this.GetInt32((int)ActivityStatisticsFieldsType.WithResponse);
                    if (iResponseAct == 0)
                    {
                        int iMadeProgressAct = this.GetInt32((int)ActivityStatisticsFieldsType.NoresultAct) +
                                                this.GetInt32((int)ActivityStatisticsFieldsType.MailEmptyAct) +
                                                iWorkOrderOpenAct;

                        ret = (int)Math.Ceiling(((iDenominator - iMadeProgressAct) * 100d) / iDenominator);
                    }
                    else
                    {
                        ret = (int)Math.Ceiling((iResponseAct * 100d) / iDenominator);
                    }
                }

                return ret;
            }
        }

        #endregion

        #region Constructors, destructors, operators

        public ActivityStatistics() : base(BusinessObjectTools.GetInfoAreaService("AX"))
        {
        }

        /// <summary>
        /// Create new instance using auto naming service.
        /// </summary>
        /// <param name="services">IServiceLocator received from Register(IServiceLocator)</param>
        public ActivityStatistics(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AX"))
        {
        }

        /// <summary>
        /// Create new instance using auto naming service.
        /// </summary>
        /// <param name="services">IServiceLocator received from Register(IServiceLocator)</param>
        /// <param name="recordId">recordId</param>
        public ActivityStatistics(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AX"), recordId)
        {
        }

        /// <summary>
        /// Create new instance using explicitly named service.
        /// </summary>
        /// <param name="infoArea">a valid IInfoAreaService instance</param>
        /// <param name="defaultsName">named defaults file</param>
        public ActivityStatistics(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Create new instance using explicitly named service.
        /// </summary>
        /// <param name="infoArea">a valid IInfoAreaService instance</param>
        /// <param name="recordId">recordId</param>
        public ActivityStatistics(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Create a copy of BusinessObject.
        /// </summary>
        /// <param name="bo">Original BusinessObject instance to copy</param>
        public ActivityStatistics(IBusinessObject bo) : base(bo)
        {
        }

        /// <summary>
        /// Creates a new independent instance of ActivityStatistics.
        /// </summary>
        /// <returns>IBusinessObject base</returns>
        public override IBusinessObject CreateInstance()
        {
            return new ActivityStatistics(this.InfoArea);
        }

        #endregion

        #region Field indices

        public short ActivityStatNo
        {
            get{return this.GetInt16((int)ActivityStatisticsFieldsType.ActivityStatNo);}
            set{this.Set((int)ActivityStatisticsFieldsType.ActivityStatNo, value);}
        }

        public int ActivitySeqNo
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.ActivitySeqNo);}
            set{this.Set((int)ActivityStatisticsFieldsType.ActivitySeqNo, value);}
        }

        public string Currency
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.Currency);}
            set{this.Set((int)ActivityStatisticsFieldsType.Currency, value);}
        }

        public int Response
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.Response);}
            set{this.Set((int)ActivityStatisticsFieldsType.Response, value);}
        }

        public double CalcCost
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CalcCost);}
            set{this.Set((int)ActivityStatisticsFieldsType.CalcCost, value);}
        }

        public double CalcDurat
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CalcDurat);}
            set{this.Set((int)ActivityStatisticsFieldsType.CalcDurat, value);}
        }

        public DateTime CalcDate
        {
            get{return this.GetDate((int)ActivityStatisticsFieldsType.CalcDate);}
            set{this.Set((int)ActivityStatisticsFieldsType.CalcDate, value);}
        }

        public int TotalAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TotalAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalAct, value);}
        }

        public int PlannedAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.PlannedAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.PlannedAct, value);}
        }

        public int DoneAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.DoneAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.DoneAct, value);}
        }

        public int MissedAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MissedAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.MissedAct, value);}
        }

        public int NoresultAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.NoresultAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.NoresultAct, value);}
        }

        public int SuccessfulAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.SuccessfulAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.SuccessfulAct, value);}
        }

        public int AppointmentAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.AppointmentAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.AppointmentAct, value);}
        }

        public int NotreachedAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.NotreachedAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.NotreachedAct, value);}
        }

        public int LeaveAloneAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.LeaveAloneAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.LeaveAloneAct, value);}
        }

        public int TotalMailAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TotalMailAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalMailAct, value);}
        }

        public int MailEmptyAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailEmptyAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailEmptyAct, value);}
        }

        public int MailSuccAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailSuccAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailSuccAct, value);}
        }

        public int MailApptAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailApptAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailApptAct, value);}
        }

        public int MailNotReachedAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailNotReachedAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailNotReachedAct, value);}
        }

        public int MailLeaveAloneAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailLeaveAloneAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailLeaveAloneAct, value);}
        }

        public int TotalTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TotalTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalTarg, value);}
        }

        public int PlannedTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.PlannedTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.PlannedTarg, value);}
        }

        public int DoneTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.DoneTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.DoneTarg, value);}
        }

        public int MissedTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MissedTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.MissedTarg, value);}
        }

        public int NoresultTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.NoresultTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.NoresultTarg, value);}
        }

        public int SuccessfulTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.SuccessfulTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.SuccessfulTarg, value);}
        }

        public int AppointmentTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.AppointmentTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.AppointmentTarg, value);}
        }

        public int NotreachedTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.NotreachedTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.NotreachedTarg, value);}
        }

        public int LeaveAloneTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.LeaveAloneTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.LeaveAloneTarg, value);}
        }

        public int TotalMailTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TotalMailTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalMailTarg, value);}
        }

        public int MailEmptyTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailEmptyTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailEmptyTarg, value);}
        }

        public int MailSuccTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailSuccTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailSuccTarg, value);}
        }

        public int MailApptTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailApptTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailApptTarg, value);}
        }

        public int MailNotReachedTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailNotReachedTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailNotReachedTarg, value);}
        }

        public int MailLeaveAloneTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.MailLeaveAloneTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailLeaveAloneTarg, value);}
        }

        public double TotalPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.TotalPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalPerc, value);}
        }

        public double ScheduledPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.ScheduledPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.ScheduledPerc, value);}
        }

        public double DonePerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.DonePerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.DonePerc, value);}
        }

        public double MissedPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.MissedPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.MissedPerc, value);}
        }

        public double NoResultPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.NoResultPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.NoResultPerc, value);}
        }

        public double SuccessfulPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.SuccessfulPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.SuccessfulPerc, value);}
        }

        public double AppointmentPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.AppointmentPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.AppointmentPerc, value);}
        }

        public double NotReachedPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.NotReachedPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.NotReachedPerc, value);}
        }

        public double LeaveAlonePerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.LeaveAlonePerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.LeaveAlonePerc, value);}
        }

        public double MailTotalPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.MailTotalPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailTotalPerc, value);}
        }

        public double MailEmptyPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.MailEmptyPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailEmptyPerc, value);}
        }

        public double MailSuccPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.MailSuccPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailSuccPerc, value);}
        }

        public double MailApptPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.MailApptPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailApptPerc, value);}
        }

        public double MailNotReachedPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.MailNotReachedPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailNotReachedPerc, value);}
        }

        public double MailLeaveAlonePerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.MailLeaveAlonePerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.MailLeaveAlonePerc, value);}
        }

        public int WorkOrderOpenAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.WorkOrderOpenAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.WorkOrderOpenAct, value);}
        }

        public int WorkOrderDoneAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.WorkOrderDoneAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.WorkOrderDoneAct, value);}
        }

        public int WorkOrderOpenTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.WorkOrderOpenTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.WorkOrderOpenTarg, value);}
        }

        public int WorkOrderDoneTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.WorkOrderDoneTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.WorkOrderDoneTarg, value);}
        }

        public double WorkOrderOpenPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.WorkOrderOpenPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.WorkOrderOpenPerc, value);}
        }

        public double WorkOrderDonePerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.WorkOrderDonePerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.WorkOrderDonePerc, value);}
        }

        public int TargetGrpSizeAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TargetGrpSizeAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.TargetGrpSizeAct, value);}
        }

        public int TargetGrpSizeTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TargetGrpSizeTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.TargetGrpSizeTarg, value);}
        }

        public double TargetGrpSizePerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.TargetGrpSizePerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.TargetGrpSizePerc, value);}
        }

        public int NumberIITotal
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.NumberIITotal);}
            set{this.Set((int)ActivityStatisticsFieldsType.NumberIITotal, value);}
        }

        public int NumberIICopied
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.NumberIICopied);}
            set{this.Set((int)ActivityStatisticsFieldsType.NumberIICopied, value);}
        }

        public double NumberIICopiedPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.NumberIICopiedPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.NumberIICopiedPerc, value);}
        }

        public int WithoutResponse
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.WithoutResponse);}
            set{this.Set((int)ActivityStatisticsFieldsType.WithoutResponse, value);}
        }

        public int WithResponse
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.WithResponse);}
            set{this.Set((int)ActivityStatisticsFieldsType.WithResponse, value);}
        }

        public double ResponsePerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.ResponsePerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.ResponsePerc, value);}
        }

        public int TotalPtsAct
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TotalPtsAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalPtsAct, value);}
        }

        public int TotalPtsTarg
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TotalPtsTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalPtsTarg, value);}
        }

        public double TotalPtsPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.TotalPtsPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalPtsPerc, value);}
        }

        public short Weighting
        {
            get{return this.GetPercentAsInt16((int)ActivityStatisticsFieldsType.Weighting);}
            set{this.Set((int)ActivityStatisticsFieldsType.Weighting, value);}
        }

        public double WtdTotalPtsAct
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.WtdTotalPtsAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.WtdTotalPtsAct, value);}
        }

        public double WtdTotalPtsTarg
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.WtdTotalPtsTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.WtdTotalPtsTarg, value);}
        }

        public double CostProdAct
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CostProdAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostProdAct, value);}
        }

        public double CostAddrAct
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CostAddrAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostAddrAct, value);}
        }

        public double CostPostageAct
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CostPostageAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostPostageAct, value);}
        }

        public double CostProdTarg
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CostProdTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostProdTarg, value);}
        }

        public double CostAddrTarg
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CostAddrTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostAddrTarg, value);}
        }

        public double CostPostageTarg
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CostPostageTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostPostageTarg, value);}
        }

        public double CostProdPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.CostProdPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostProdPerc, value);}
        }

        public double CostAddrPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.CostAddrPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostAddrPerc, value);}
        }

        public double CostPostPerc
        {
            get{return this.GetPercent((int)ActivityStatisticsFieldsType.CostPostPerc);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostPostPerc, value);}
        }

        public double CostContact
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.CostContact);}
            set{this.Set((int)ActivityStatisticsFieldsType.CostContact, value);}
        }

        public int TotalAttempts
        {
            get{return this.GetInt32((int)ActivityStatisticsFieldsType.TotalAttempts);}
            set{this.Set((int)ActivityStatisticsFieldsType.TotalAttempts, value);}
        }

        public double AttemptsContact
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.AttemptsContact);}
            set{this.Set((int)ActivityStatisticsFieldsType.AttemptsContact, value);}
        }

        public double FreeDec1
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.FreeDec1);}
            set{this.Set((int)ActivityStatisticsFieldsType.FreeDec1, value);}
        }

        public double FreeDec2
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.FreeDec2);}
            set{this.Set((int)ActivityStatisticsFieldsType.FreeDec2, value);}
        }

        public double FreeDec3
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.FreeDec3);}
            set{this.Set((int)ActivityStatisticsFieldsType.FreeDec3, value);}
        }

        public double FreeDec4
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.FreeDec4);}
            set{this.Set((int)ActivityStatisticsFieldsType.FreeDec4, value);}
        }

        public double FreeDec5
        {
            get{return this.GetDouble((int)ActivityStatisticsFieldsType.FreeDec5);}
            set{this.Set((int)ActivityStatisticsFieldsType.FreeDec5, value);}
        }

        public string AX2VCalcCost
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCalcCost);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCalcCost, value);}
        }

        public string AX2VCostProdAct
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCostProdAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCostProdAct, value);}
        }

        public string AX2VCostAddrAct
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCostAddrAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCostAddrAct, value);}
        }

        public string AX2VCostPostAct
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCostPostAct);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCostPostAct, value);}
        }

        public string AX2VCostProdTarg
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCostProdTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCostProdTarg, value);}
        }

        public string AX2VCostAddrTarg
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCostAddrTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCostAddrTarg, value);}
        }

        public string AX2VCostPostTarg
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCostPostTarg);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCostPostTarg, value);}
        }

        public string AX2VCostContact
        {
            get{return this.Get((int)ActivityStatisticsFieldsType.AX2VCostContact);}
            set{this.Set((int)ActivityStatisticsFieldsType.AX2VCostContact, value);}
        }

        public DateTime New
        {
            get{return this.GetDate((int)ActivityStatisticsFieldsType.New);}
            set{this.Set((int)ActivityStatisticsFieldsType.New, value);}
        }

        public DateTime Upd
        {
            get{return this.GetDate((int)ActivityStatisticsFieldsType.Upd);}
            set{this.Set((int)ActivityStatisticsFieldsType.Upd, value);}
        }

        public bool DelCd
        {
            get{return this.GetBoolean((int)ActivityStatisticsFieldsType.DelCd);}
            set{this.Set((int)ActivityStatisticsFieldsType.DelCd, value);}
        }

        public short Astnr
        {
            get{return this.GetInt16((int)ActivityStatisticsFieldsType.Astnr);}
            set{this.Set((int)ActivityStatisticsFieldsType.Astnr, value);}
        }

        public bool CmCd
        {
            get{return this.GetBoolean((int)ActivityStatisticsFieldsType.CmCd);}
            set{this.Set((int)ActivityStatisticsFieldsType.CmCd, value);}
        }

        public TimeSpan NewTime
        {
            get{return this.GetTime((int)ActivityStatisticsFieldsType.NewTime);}
            set{this.Set((int)ActivityStatisticsFieldsType.NewTime, value);}
        }

        public TimeSpan UpdTime
        {
            get{return this.GetTime((int)ActivityStatisticsFieldsType.UpdTime);}
            set{this.Set((int)ActivityStatisticsFieldsType.UpdTime, value);}
        }

        #endregion
    }
}
