/*
 * Holds three configurable options for the car-use unit, each a config reference with a default:
 * report column count 3, default dispatch tab 0 and hide loaded cars true.
 */
using Forks.EnterpriseServices;
using Forks.Utils.Configuration;

namespace QUASALIA.UseCar.Configuration
{
    [ConfigurationEnabled]
    public class UseCarOLConfiguration
    {
        /// <summary>
        /// Field initializers run before this body, so the defaults are already set when
        /// ConfigurationUtil.Fill receives this instance.
        /// </summary>
        public UseCarOLConfiguration()
        {
            ConfigurationUtil.Fill(this);
        }

        IntConfigRef _carLoadingReportStyleColumnCount = new IntConfigRef(3);

        [LogicName("装车单二维打印格式显示列数")]
        public IntConfigRef CarLoadingReportStyleColumnCount
        {
            get { return _carLoadingReportStyleColumnCount; }
            set { _carLoadingReportStyleColumnCount = value; }
        }

        /// <summary>
        /// The documented range 0 to 2 is not checked anywhere in this class.
        /// </summary>
        IntConfigRef _ucCarApplyDefaultTab = new IntConfigRef(0);

        /// <summary>
        /// 值域：0,1,2
        /// </summary>
        [LogicName("派车界面默认显示页（0-按客户与路线派车,1-按路线派车,2-配送校核一览表）")]
        public IntConfigRef UcCarApplyDefaultTab
        {
            get { return _ucCarApplyDefaultTab; }
            set { _ucCarApplyDefaultTab = value; }
        }

        BoolConfigRef _hiddenLoadedCar = new BoolConfigRef(true);

        [LogicName("隐藏已派车车辆")]
        public BoolConfigRef HiddenLoadedCar
        {
            get { return _hiddenLoadedCar; }
            set { _hiddenLoadedCar = value; }
        }
    }
}
