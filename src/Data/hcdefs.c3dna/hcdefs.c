// Pattern, function and tone definitions: hcdefs.c, zipped into hcdefs.c3dna. CRLF line ends, as
// patternParse splits on Windows line ends; keyword values that may end a #PATTERN line are numbers.
// Channel columns are bit masks: bit n of column k is channel k*100+n+1.

#PATTERN "Steady" day:100 night:25
{mask, 0xFFFFFFFF},
{1000, 0xFFFFFFFF},

#PATTERN "Flash" day:100 sync:auto night:25
{mask, 0xFFFFFFFF},
{250, 0x0000FFFF},
{250, 0xFFFF0000},

#PATTERN "Quad Flash" day:100 sync:auto night:25
{mask, 0xFFFFFFFF},
{60, 0x0000FFFF},
{60, 0},
{60, 0x0000FFFF},
{60, 0},
{60, 0xFFFF0000},
{60, 0},
{60, 0xFFFF0000},
{60, 0},

#PATTERN "Wig Wag" day:100 sync:auto night:25
{mask, 0xFFFFFFFF},
{300, 0x0000FFFF}, // 1
{300, 0xFFFF0000}, // 2

#PATTERN "--"
{mask, 0},

#PATTERN "Cruise Dim" submenu:"Cruise" day:30 night:10
{mask, 0xFFFFFFFF},
{1000, 0x00FFFF00},

#PATTERN "Cruise Sides" submenu:"Cruise" day:30 night:10
{mask, 0xFFFFFFFF},
{1000, 0x80000001},

#PATTERN "Lamp Test" auth:eng day:100 night:100
{mask, 0xFFFFFFFF},
{100, 0x55555555},
{100, 0xAAAAAAAA},

// Status bits of the devices a port reads (frmAMVS2, ucJbox)
#define LED32_STATUS_BIT_0 "Lamp fault"
#define LED32_STATUS_BIT_1 "Over temperature"
#define LED32_STATUS_BIT_2_3 "Supply state"
#define SWITCH_STATUS_BIT_0 "Input 1"
#define SWITCH_STATUS_BIT_1 "Input 2"
#define JBOX_STATUS_BIT_0 "Input Port 1"
#define JBOX_STATUS_BIT_1 "Input Port 2"
#define CPE_SOURCE_SWITCH (0x4230) "SWITCH"
#define CPE_SOURCE_JBOX (0x4220) "JBOX"

// Touch and matrix remote functions
#define TOUCH_FN_LIGHTS (1) "Lights"
#define TOUCH_FN_SIREN (2) "Siren"
#define MATRIX_FN_MESSAGE (1) "Message"
#define MATRIX_FN_ARROW (2) "Arrow"

// Names offered in the logic editor
#logic "IGNITION" 23x:0:0 // Ignition sense input of the switch node
#logic "PARK" 23x:0:1 // Park brake input of the switch node
#logic "ON" 1 // Always true

#tone "-"
{
    0
}

#tone "Wail"
{
    650, 1650, 4000 // low Hz, high Hz, sweep ms
}

#tone "Yelp"
{
    650, 1650, 300
}

#function "Steady On"
{
    if TRUE
    then O:1 := 1
}

#function "Switched"
{
    #parameter I:1("Switch input", 23x:0:0)
    if I:1 != 0
    then O:1 := 1
    else O:1 := 0
}

#function "Ignition"
{
    if IGNITION != 0
    then O:1 := 1
    else O:1 := 0
}

#function "Toggle"
{
    #parameter I:1("Push button", 43x:0:0)
    if I:1 > v:latch
    then v:state ^= 1
    then v:latch := I:1
    else v:latch := I:1
    if v:state != 0
    then O:1 := 1
    else O:1 := 0
}
