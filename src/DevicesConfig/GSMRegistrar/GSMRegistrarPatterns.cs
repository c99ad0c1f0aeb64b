/*
 * Builds the command-frame sequences that drive a GSM module. The base Pattern's BuildFrames
 * yields two empty lists of frame lists, and TCPPattern overrides it to fill them with AT-command
 * frames built from six editable string settings. initFrames gets three states: state 0 tests the
 * link, state 1 opens a TCP connection and sends the device identifier, and state 2 does the same
 * setup again after a pause frame. dispFrames gets lists whose filled entries each hold one frame.
 * Within these lists each Response's SuccessFrame names the Number of the frame to go to next, so
 * Number values and SuccessFrame links must be changed together. The settings are read only while
 * BuildFrames runs, so they must be set before it is called.
 */
namespace DevicesConfig.GSMRegistrar
{
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// <see cref="Pattern"/> is the base class for patterns
    /// that build frames for connecting and configurating GSM module.
    /// </summary>
    internal class Pattern
    {
        /// <summary>
        /// The base version gives both out parameters new empty lists, so a caller always gets
        /// non-null collections even from a pattern that defines no frames.
        /// </summary>
        public virtual void BuildFrames(out List<List<Frame>> initFrames, out List<List<Frame>> dispFrames)
        {
            initFrames = new List<List<Frame>>();
            dispFrames = new List<List<Frame>>();
        }
    }

    /// <summary>
    /// <see cref="TCPPattern"/> class that inherits from <see cref="Pattern"/>.
    /// Contains <see cref="Ip"/> and <see cref="Port"/> properties needed
    /// for TCP protocol.
    /// </summary>
    internal class TCPPattern : Pattern
    {
        /// <summary>
        /// The constructor is internal, so instances can only be created from inside this assembly.
        /// </summary>
        internal TCPPattern()
        {
            // Every setting starts as an empty string rather than null. This lets BuildFrames call
            // Replace on APN, User and Pass and concatenate Ip, Port and ID on a fresh instance
            // without a NullReferenceException, so callers must not assign null to them.
            this.APN = this.User = this.Pass = this.Ip = this.Port = this.ID = string.Empty;
        }

        /// <summary>
        /// Browsable, DisplayName and Category let a property grid show these settings with Russian
        /// captions in three groups: the three provider values, Ip and Port for the server, and ID
        /// for the device.
        /// </summary>
        [Browsable(true),
        DisplayName("APN"),
        Category("Настройки провайдера")]
        public string APN { get; set; }

        [Browsable(true),
        DisplayName("Имя пользователя"),
        Category("Настройки провайдера")]
        public string User { get; set; }

        [Browsable(true),
        DisplayName("Пароль пользователя"),
        Category("Настройки провайдера")]
        public string Pass { get; set; }

        [Browsable(true),
        DisplayName("IP адрес"),
        Category("Настройки сервера")]
        public string Ip { get; set; }

        [Browsable(true),
        DisplayName("Порт"),
        Category("Настройки сервера")]
        public string Port { get; set; }

        /// <summary>
        /// ID is appended after the DEVID: prefix in frames 9 and 16, the closing frames of the two
        /// connection states.
        /// </summary>
        [Browsable(true),
        DisplayName("Идентификатор"),
        Category("Устройство")]
        public string ID { get; set; }

        public override void BuildFrames(out List<List<Frame>> initFrames, out List<List<Frame>> dispFrames)
        {
            // Fresh lists are built on every call, so each result reflects the current property
            // values and lists returned by earlier calls are not touched.
            initFrames = new List<List<Frame>>();
            dispFrames = new List<List<Frame>>();

            // ############ New State #################### New State #################
            initFrames.Add(new List<Frame>());
            // s is reused as a cursor into whichever state list is being filled. Each list is
            // added before s is pointed at it by index, so each index must equal the number of
            // states added before it.
            List<Frame> s = initFrames[0];
            // Frame 1 is the only frame of state 0. It sends TEST followed by $0D$0A and expects
            // OK$0D$0A with Timeout4Answer 100. Its SuccessFrame and ErrorFrame are both 255, a
            // value no frame Number in this method uses.
            s.Add(new Frame()
            {
                Number = 1,
                PowerOnPause = 0,
                PowerOffPause = 0,
                ICTimeout = ICTimeouts.Off,
                Timeout4Answer = 100,
                UseEndLimiter = false,
                AfterAnswerPause = 1,
                RepeatCount = 1,
                ErrorFrame = 255,
                QueryString = "TEST$0D$0A",
                Responses = new List<Response>()
            {
                new Response()
                {
                    BodyString = "OK$0D$0A",
                    SuccessFrame = 255
                }
            }
            });
            // ############ New State #################### New State #################
            initFrames.Add(new List<Frame>());
            // State 1 runs frames 2 to 9, and frames 3 to 8 each name the next Number as their
            // SuccessFrame.
            s = initFrames[1];
            // Frame 2 sends +++ with no terminator and Timeout4Answer 0, then waits
            // AfterAnswerPause 25, the longest pause in this state. Unlike frames 3 to 8, it lists
            // no Responses.
            s.Add(new Frame()
            {
                Number = 2,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 0,
                AfterAnswerPause = 25,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "+++"
            });
            // Frame 3 sends AT+CIPCLOSE=1 before the mode and provider settings are sent. Its
            // expected reply is only $0D rather than OK.
            s.Add(new Frame()
            {
                Number = 3,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 10,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIPCLOSE=1$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "$0D",
                        SuccessFrame = 4
                    }
                }
            });
            // Frame 4 sends AT+CIPMODE=1 and, like frame 3, expects only $0D before moving on to
            // frame 5.
            s.Add(new Frame()
            {
                Number = 4,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 10,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIPMODE=1$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "$0D",
                        SuccessFrame = 5
                    }
                }
            });
            // Each literal '$' in APN, User and Pass is written as $24, the same
            // dollar-plus-two-hex-digits form the queries use for $0D and $0A. This keeps a dollar
            // sign in a setting from being taken as the start of such a code. For example, Pass
            // "a$b" appears in the query as "a$24b".
            s.Add(new Frame()
            {
                Number = 5,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 10,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CSTT=\"" + this.APN.Replace("$", "$24") + "\",\"" + this.User.Replace("$", "$24") + "\",\"" + this.Pass.Replace("$", "$24") + "\"$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "OK",
                        SuccessFrame = 6
                    }
                }
            });
            // AT+CIICR and, later, AT+CIPSTART get the largest answer timeouts of the sequence:
            // 400 and 750, against 10 or 30 for the other AT commands. When reordering or editing
            // frames, keep these timeouts with their commands.
            s.Add(new Frame()
            {
                Number = 6,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 400,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIICR$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "OK",
                        SuccessFrame = 7
                    }
                }
            });
            // Frame 7 sends AT+CIFSR with Timeout4Answer 30.
            s.Add(new Frame()
            {
                Number = 7,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 30,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIFSR$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        // Only "." is expected rather than OK, because this query answers with an
                        // address, not a status word.
                        BodyString = ".",
                        SuccessFrame = 8
                    }
                }
            });
            // Ip and Port are inserted without the $24 rewriting used for the provider values. For
            // example, Ip "host" and Port "5000" give AT+CIPSTART="TCP","host",5000 followed by
            // $0D. A reply of CONNECT$0D leads to frame 9.
            s.Add(new Frame()
            {
                Number = 8,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 750,
                AfterAnswerPause = 10,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIPSTART=\"TCP\",\"" + this.Ip + "\"," + this.Port + "$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        SuccessFrame = 9,
                        BodyString = "CONNECT$0D"
                    }
                }
            });
            // Frame 9 ends state 1. After CONNECT it sends DEVID: plus ID and $0D$0A, and it lists
            // no Responses, so no reply is matched after it.
            s.Add(new Frame()
            {
                Number = 9,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 10,
                AfterAnswerPause = 10,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "DEVID:" + this.ID + "$0D$0A",
            });
            // ############ New State #################### New State #################
            initFrames.Add(new List<Frame>());
            // State 2 repeats the setup of frames 4 to 9 as frames 11 to 16. It begins with a
            // pause frame instead of the +++ and AT+CIPCLOSE=1 frames.
            s = initFrames[2];
            // Frame 10 sends an empty query. It is the only frame with nonzero PowerOnPause and
            // PowerOffPause (100 each), and it has the longest AfterAnswerPause in the method
            // (120).
            s.Add(new Frame()
            {
                Number = 10,
                PowerOnPause = 100,
                PowerOffPause = 100,
                Timeout4Answer = 10,
                AfterAnswerPause = 120,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = ""
            });
            // Frame 11 copies frame 4 except for its Number and its SuccessFrame of 12.
            s.Add(new Frame()
            {
                Number = 11,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 10,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIPMODE=1$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "$0D",
                        SuccessFrame = 12
                    }
                }
            });
            // The query is built exactly as in frame 5. Frames 11 to 16 mirror frames 4 to 9, so
            // an edit to one copy has to be made to the other.
            s.Add(new Frame()
            {
                Number = 12,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 10,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CSTT=\"" + this.APN.Replace("$", "$24") + "\",\"" + this.User.Replace("$", "$24") + "\",\"" + this.Pass.Replace("$", "$24") + "\"$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "OK",
                        SuccessFrame = 13
                    }
                }
            });
            // Frame 13 mirrors frame 6, keeping the same 400 answer timeout for AT+CIICR.
            s.Add(new Frame()
            {
                Number = 13,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 400,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIICR$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "OK",
                        SuccessFrame = 14
                    }
                }
            });
            s.Add(new Frame()
            {
                Number = 14,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 30,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIFSR$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = ".",
                        SuccessFrame = 15
                    }
                }
            });
            // A reply of CONNECT$0D leads to frame 16, keeping this state's numbering consecutive
            // from 10.
            s.Add(new Frame()
            {
                Number = 15,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 750,
                AfterAnswerPause = 10,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "AT+CIPSTART=\"TCP\",\"" + this.Ip + "\"," + this.Port + "$0D",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        SuccessFrame = 16,
                        BodyString = "CONNECT$0D"
                    }
                }
            });
            s.Add(new Frame()
            {
                Number = 16,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 10,
                AfterAnswerPause = 10,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "DEVID:" + this.ID + "$0D$0A",
            });
            // ############ New State #################### New State #################
            dispFrames.Add(new List<Frame>());
            // Unlike initFrames, these lists are created up front and then filled by index. Their
            // frame Numbers restart at 1 and run 1, 2, 3 across the lists, separate from the 1 to
            // 16 used in initFrames.
            dispFrames.Add(new List<Frame>());
            dispFrames.Add(new List<Frame>());
            dispFrames.Add(new List<Frame>());
            // The first dispatch frame sends the fixed MUR1001B query and expects OK$0D$0A, the
            // same reply as the TEST frame in state 0.
            s = dispFrames[0];
            s.Add(new Frame()
            {
                Number = 1,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 100,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "MUR1001B$0D$0A",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "OK$0D$0A",
                        SuccessFrame = 255
                    }
                }
            });
            // ############ New State #################### New State #################
            s = dispFrames[1];
            // SendFrame differs from the other frames in carrying Mode, here Begin, End and Data
            // combined as flags. Its own QueryString is empty, and it expects the same OK$0D$0A
            // reply.
            s.Add(new SendFrame()
            {
                Number = 2,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 100,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = string.Empty,
                Mode = ModeSendFrame.Begin | ModeSendFrame.End | ModeSendFrame.Data,
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "OK$0D$0A",
                        SuccessFrame = 255
                    }
                }
            });

            // ############ New State #################### New State #################
            s = dispFrames[2];
            // Frame 3 sends a fixed query mixing the character 1, dollar-escaped byte codes and a
            // closing quote. It does not depend on any property, so it is the same for every
            // TCPPattern instance.
            s.Add(new Frame()
            {
                Number = 3,
                PowerOnPause = 0,
                PowerOffPause = 0,
                Timeout4Answer = 100,
                AfterAnswerPause = 5,
                RepeatCount = 1,
                ICTimeout = ICTimeouts.Off,
                UseEndLimiter = false,
                ErrorFrame = 255,
                QueryString = "1$A0$00$04$00$14$00$03$11$00$00\"",
                Responses = new List<Response>()
                {
                    new Response()
                    {
                        BodyString = "OK$0D$0A",
                        SuccessFrame = 255
                    }
                }
            });
        }
    }
}
