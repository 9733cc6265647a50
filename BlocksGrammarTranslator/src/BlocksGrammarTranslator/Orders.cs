/*
 * Declares the public Orders enum of commands as translated for the communication protocol,
 * including an ERROR member.
 */
using System;

namespace BlocksGrammarTranslator
{
    // Enum z przetłumaczonymi rozkazami do protokołu komunikacji
    public enum Orders
    {
        FINISH, LEFT, RIGHT, BACKWARD, IS_EMPTY, JUMP, FORWARD, FRONT, BACK, TURN_LEFT, TURN_RIGHT, PICK, BEAVER_1, BEAVER_2, BEAVER_3, SCOTTIE, LEAVE, USE, IS_OBSTACLE, IS_PICKABLE, IS_ACTIONABLE, HILL, HERE, ENVELOPE_A, ENVELOPE_B, ERROR, DRAW
    };
}
