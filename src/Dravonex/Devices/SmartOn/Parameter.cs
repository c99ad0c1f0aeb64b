/*
 * Describes one parameter of a journal: its display name, its type, the accuracy of its values and
 * the journal it belongs to. The name is either passed in or looked up from a built-in table by
 * the type's integer value. SetValueLength uses that same integer to set a byte length and, for
 * some ranges, an accuracy step.
 */
using System;
using System.ComponentModel;

namespace Dravonex.Devices.SmartOn
{
    internal class Parameter
    {
        /// <summary>
        /// The attribute is only metadata. The property starts at 0 because that is the float
        /// default, and SetValueLength overwrites it for types 1 to 60.
        /// </summary>
        [DefaultValue(0)]
        public float Accuracy { get; set; }

        public string Name { get; set; }

        // параметр журнала
        private TypeParameter _paramType; 
        /// <summary>
        /// ReName2Default and SetValueLength read this as an integer. Changing it later does not
        /// update Name or ValueLength by itself.
        /// </summary>
        public TypeParameter ParamType
        {
            get
            {
                TypeParameter type = _paramType;
                return type;
            }
            set
            {
                _paramType = value;
            }
        }

        /// <summary>
        /// Тип параметра в терминах библиотеки PowerCommon
        /// </summary>
        public PowerCommon.TParamType DravonexType { get; set; }

        /// <summary>
        /// Тип значений параметра в терминах библиотеки PowerCommon
        /// </summary>
        public PowerCommon.TValueType DravonexValueType { get; set; }

        /// <summary>
        /// Индекс параметра в журнале
        /// </summary>
        public int Index { get; private set; }
        
        // журнал, в котором лежит этот параметр
        public Journal Parent { get; private set; }

        // длина параметра согласно заданному типу
        private byte ValueLength;

        /// <summary>
        /// Indexed directly by the integer value of ParamType, so the entry order must match the
        /// type values. A value past the end throws IndexOutOfRangeException.
        /// </summary>
        private readonly string[] _defaultNames = new []
{
"статус счетчика (полный)"
,"статус счетчика (краткий)"
,"A+"
,"А1+"
,"A2+"
,"А3+"
,"A4+"
,"A-"
,"А1-"
,"A2-"
,"А3-"
,"A4-"
,"R+"
,"R1+"
,"R2+"
,"R3+"
,"R4+"
,"R- "
,"R1-"
,"R2-"
,"R3-"
,"R4-"
,"приращение A+"
,"приращение А1+"
,"приращение A2+"
,"приращение А3+"
,"приращение A4+"
,"приращение A-"
,"приращение А1-"
,"приращение A2-"
,"приращение А3-"
,"приращение A4-"
,"приращение R+"
,"приращение R1+"
,"приращение R2+"
,"приращение R3+"
,"приращение R4+"
,"приращение R-"
,"приращение R1-"
,"приращение R2-"
,"приращение R3-"
,"приращение R4-"
,"приращение A+"
,"приращение А1+"
,"приращение A2+"
,"приращение А3+"
,"приращение A4+"
,"приращение A-"
,"приращение А1-"
,"приращение A2-"
,"приращение А3-"
,"приращение A4-"
,"приращение R+"
,"приращение R1+"
,"приращение R2+"
,"приращение R3+"
,"приращение R4+"
,"приращение R-"
,"приращение R1-"
,"приращение R2-"
,"приращение R3-"
,"приращение R4-"
,"Напряжение, среднее значение"
,"Напряжение, минимальное значение"
,"Напряжение, максимальное значение"
,"Ток в фазном проводе, среднее значение"
,"Ток в фазном проводе, минимальное значение"
,"Ток в фазном проводе, максимальное значение"
,"Ток в нулевом проводе, среднее значение"
,"Ток в нулевом проводе, минимальное значение"
,"Ток в нулевом проводе, максимальное значение"
,"Частота, среднее значение"
,"Частота, минимальное значение"
,"Частота, максимальное значение"
,"Среднее значение разностей СКЗ токов"
,"Среднее значение активной мощности"
,"Среднее значение реактивной мощности"
,"Среднее значение коэффициента мощности"
};
        /// <summary>
        /// Keeps the given name as is; no default-name lookup happens here.
        /// </summary>
        public Parameter(Journal parent, string name, TypeParameter type)
        {
            this.Parent = parent;
            this.Name = name;
            this.ParamType = type;
        }

        public Parameter(Journal parent, TypeParameter type)
        {
            this.Parent = parent;
            this.ParamType = type;
            // Must run after ParamType is set, since the lookup reads it. The name table is
            // already filled because field initializers run before the constructor body.
            ReName2Default();
        }

        // возвращает длину отображаемой величины для заданного типа параметра
        private void SetValueLength()
        {
            int type = (int)ParamType;
            // Types 0 and 61 get one byte and keep the current Accuracy. Types below 0 or above 61
            // change nothing.
            if (type == 0 || type == 61)
            {
                ValueLength = 1;
            }
            else if (type > 0 && type < 41)
            {
                ValueLength = 4;
                Accuracy = 0.001f;
            }
            else if (type > 40 && type < 61)
            {
                ValueLength = 2;
                // For example, type 47 gives two bytes with step 0.5, type 42 gives 0.01 and type
                // 59 gives 0.001.
                if (type > 57 && type < 61)
                {
                    Accuracy = 0.001f;
                }
                else if ((type > 40 && type < 46) || (type > 49 && type < 58))
                {
                    Accuracy = 0.01f;
                }
                else if (type > 45 && type < 50)
                {
                    Accuracy = 0.5f;
                }
            }
        }

        public void ReName2Default()
        {
            // Overwrites any name set earlier, including one passed to the first constructor.
            Name = _defaultNames[(int) ParamType];
        }
    }
}
