/*
 * Runs the stock-by-composition query for the filter row built by the screen. BuildGBBEW wraps
 * GetRawData with busy and finished status messages. GetRawData binds the eight filter strings to
 * one SQL statement and sends it through the base Connect2Proxy. It names the first returned table
 * GSMATKGB and copies every returned table into its result. Both methods log exceptions and return
 * the DataSet they hold, which is empty when the query fails before the merge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OracleClient;

namespace WPFExcelReport
{
    public class GSMATKGBData : BaseFunction
    {
        public GSMATKGBData()
            : base()
        {
        }

        public GSMATKGBData(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {
        }

        /// <summary>
        /// dwUI must have the columns UNIT, COUNT, CO1, V1, CO2, V2, CO3 and V3; a missing column
        /// throws here, before the try block, so the caller sees the exception.
        /// </summary>
        public DataSet GetRawData(DataRow dwUI)
        {
            DataSet setResult = new DataSet();
            DataSet setReturn = new DataSet();
            DataSet rtn = new DataSet();
            DataTable tableTemp = null;

            string UNIT = dwUI["UNIT"].ToString().Trim();
            string COUNT = dwUI["COUNT"].ToString().Trim();
            string CO1 = dwUI["CO1"].ToString().Trim();
            string V1 = dwUI["V1"].ToString().Trim();
            string CO2 = dwUI["CO2"].ToString().Trim();
            string V2 = dwUI["V2"].ToString().Trim();
            string CO3 = dwUI["CO3"].ToString().Trim();
            string V3 = dwUI["V3"].ToString().Trim();
            try
            {
                OracleCommand orlReadCommand = base.OracleDB.CreateCommand();
                // Stock rows with GLLO '01' are joined to lot, article, colour and the composition
                // at position 01. Positions 02 and 03 are outer-joined with (+), so an article
                // with a single composition still appears, with empty PORT2 and PORT3. Stored
                // figures are scaled: weights by 0.001, tare by 0.01, count by 0.0001 and shares
                // by 0.1. A net value of 25000 with tare 50 gives NETWEI 25 and GROSSWEI 25.5.
                orlReadCommand.CommandText = @" SELECT A.GLLO,A.GLLB,A.GLLP,B.GPSPPART AS SPINLOT,  B.GPFBPART AS DYELOT,A.GLPARTIE AS LOT,A.GLLBEHI AS BOXNO,  A.GLBSTKG * 0.001 AS WEI,A.GLBSTNET * 0.001 AS NETWEI,  A.GLBSTNET * 0.001 + A.GLTARA * 0.01 AS GROSSWEI,  B.GPGART AS ARTICLE,B.GPGVAR AS VAR,C.GSHANDLNR AS DESCRIPTION,  B.GPGFARBE AS COLOR,D.GSCBEZ AS COLORDES,C.GSRECHNUM AS UNIT,  C.GSRECHNR * 0.0001 AS REALCOUNT,  E.GSMRANT * 0.1 AS PORT1,Trim(E.GSMRBEZ) AS COMPOSITION1,  F.GSMRANT * 0.1 AS PORT2,Trim(F.GSMRBEZ) AS COMPOSITION2,  G.GSMRANT * 0.1 AS PORT3,Trim(G.GSMRBEZ) AS COMPOSITION3   FROM GLLG A,GPDAT B,GSDAT C,GSCOLOR D,GSMATK E,  (SELECT GSMMANDANT,GSMART,GSMVAR,GSMRANT,GSMRBEZ FROM GSMATK   WHERE GSMPOS = '02') F,  (SELECT GSMMANDANT,GSMART,GSMVAR,GSMRANT,GSMRBEZ FROM GSMATK   WHERE GSMPOS = '03') G  WHERE A.GLMANDANT = B.GPMANDANT AND A.GLPARTIE = B.GPPARTIE  AND A.GLPARTIEKZ = B.GPPARTIEKZ AND B.GPMANDANT = C.GSMANDANT  AND B.GPGART = C.GSART AND B.GPGVAR = C.GSVAR   AND B.GPMANDANT = D.GSCMANDANT AND B.GPGART = D.GSCART  AND B.GPGVAR = D.GSCVAR AND B.GPGFARBE = D.GSCFARBE  AND B.GPMANDANT = E.GSMMANDANT AND B.GPGART = E.GSMART  AND B.GPGVAR = E.GSMVAR AND E.GSMPOS = '01' AND A.GLLO = '01'  AND (TRIM(C.GSRECHNUM) = :UNIT OR :UNIT" +
                    " = 'AAAAAA') AND (C.GSRECHNR * 0.0001 = :COUNT OR :COUNT = '999999')  AND B.GPMANDANT = F.GSMMANDANT(+) AND B.GPGART = F.GSMART(+)  AND B.GPGVAR = F.GSMVAR(+)  AND B.GPMANDANT = G.GSMMANDANT(+) AND B.GPGART = G.GSMART(+)  AND B.GPGVAR = G.GSMVAR(+)  AND EXISTS (   SELECT '1' FROM GSMATK X  WHERE X.GSMMANDANT = B.GPMANDANT AND X.GSMART = B.GPGART  AND X.GSMVAR = B.GPGVAR AND ((TRIM(X.GSMRBEZ) = :CO1 AND X.GSMRANT*0.1 >=:V1)  OR :CO1 ='AAAAAA' ))   AND EXISTS ( SELECT '1' FROM GSMATK Y  WHERE Y.GSMMANDANT = B.GPMANDANT AND Y.GSMART = B.GPGART  AND Y.GSMVAR = B.GPGVAR AND ((TRIM(Y.GSMRBEZ) = :CO2 AND Y.GSMRANT*0.1 >=:V2)  OR :CO2 ='AAAAAA') )" +
                    " AND EXISTS (  SELECT '1' FROM GSMATK Z  WHERE Z.GSMMANDANT = B.GPMANDANT AND Z.GSMART = B.GPGART  AND Z.GSMVAR = B.GPGVAR AND ((TRIM(Z.GSMRBEZ) = :CO3 AND Z.GSMRANT*0.1 >=:V3)  OR :CO3 = 'AAAAAA' )  ) ";

                // Each filter is disabled by its sentinel bind value. The three composition tests
                // are separate EXISTS checks over every GSMATK row of the article, whatever its
                // position. With CO1 "X" and V1 "50", an article is kept when any of its X rows
                // has a stored share of 500 or more.
                orlReadCommand.Parameters.Add(new OracleParameter("UNIT", UNIT));
                orlReadCommand.Parameters.Add(new OracleParameter("COUNT", COUNT));
                orlReadCommand.Parameters.Add(new OracleParameter("CO1", CO1));
                orlReadCommand.Parameters.Add(new OracleParameter("V1", V1));
                orlReadCommand.Parameters.Add(new OracleParameter("CO2", CO2));
                orlReadCommand.Parameters.Add(new OracleParameter("V2", V2));
                orlReadCommand.Parameters.Add(new OracleParameter("CO3", CO3));
                orlReadCommand.Parameters.Add(new OracleParameter("V3", V3));
                setReturn = base.Connect2Proxy(orlReadCommand);
                // With no returned table, setResult stays an empty DataSet.
                if (setReturn.Tables.Count > 0)
                {
                    tableTemp = setReturn.Tables[0];
                    tableTemp.TableName = "GSMATKGB";
                    // Every table, the renamed first one included, passes through the base
                    // ImportDataTable into rtn before the single merge.
                    foreach (DataTable dt in setReturn.Tables)
                    {
                        rtn = base.ImportDataTable(rtn, dt);
                    }
                    setResult.Merge(rtn);
                }
            }
            catch (Exception ex)
            { ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex); }

            return setResult;
        }

        /// <summary>
        /// GetRawData catches its own errors, so this catch only sees failures of the status calls
        /// or the merge; in that case the finished status is never raised.
        /// </summary>
        public DataSet BuildGBBEW(DataRow dwUI)
        {
            DataSet setResult = new DataSet();
            DataSet setReturn = new DataSet();
            try
            {
                ReflectionStudio.Core.Events.EventDispatcher.Instance.RaiseStatus("查询开始", ReflectionStudio.Core.Events.StatusEventType.Busy);
                {
                    setReturn = GetRawData(dwUI);                    
                    setResult.Merge(setReturn);
                }
                ReflectionStudio.Core.Events.EventDispatcher.Instance.RaiseStatus("查询完成", ReflectionStudio.Core.Events.StatusEventType.Normal);
            }
            catch (Exception ex)
            { ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex); }
            return setResult;
        }
    }

}
