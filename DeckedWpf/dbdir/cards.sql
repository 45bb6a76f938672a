-- The card database of the bundled card data: the schema the core reads and a few cards.
CREATE TABLE sets (code TEXT PRIMARY KEY, title TEXT NOT NULL);
CREATE TABLE cards (
  mvid INTEGER PRIMARY KEY,
  name TEXT NOT NULL,
  setcode TEXT NOT NULL,
  number TEXT NOT NULL DEFAULT '',
  rarity TEXT NOT NULL DEFAULT '',   -- C U R M, L for basic lands
  type TEXT NOT NULL DEFAULT '',
  power TEXT NOT NULL DEFAULT '',
  toughness TEXT NOT NULL DEFAULT '',
  manacost TEXT NOT NULL DEFAULT '',
  cmc INTEGER NOT NULL DEFAULT 0,
  colors TEXT NOT NULL DEFAULT '',   -- letters of W U B R G
  colorid TEXT NOT NULL DEFAULT '',
  text TEXT NOT NULL DEFAULT '',
  layout TEXT NOT NULL DEFAULT 'normal',
  othermvid INTEGER NOT NULL DEFAULT 0,
  side TEXT NOT NULL DEFAULT '',     -- day or night for a double-faced card
  legal TEXT NOT NULL DEFAULT '',    -- formats: standard modern extended edh legacy pauper pioneer historic
  content INTEGER NOT NULL DEFAULT 0,
  draft INTEGER NOT NULL DEFAULT 0,
  moneyrare INTEGER NOT NULL DEFAULT 0,
  prodmana TEXT NOT NULL DEFAULT '', -- mana produced: W U B R G, C colourless, A any colour
  thumb TEXT NOT NULL DEFAULT '',
  thumbmd5 TEXT NOT NULL DEFAULT '',
  art TEXT NOT NULL DEFAULT '',
  artmd5 TEXT NOT NULL DEFAULT '',
  reverse TEXT NOT NULL DEFAULT '',
  reversemd5 TEXT NOT NULL DEFAULT ''
);
CREATE INDEX cards_name ON cards(name);
CREATE TABLE draft (mvid INTEGER PRIMARY KEY, rating INTEGER NOT NULL, author TEXT NOT NULL, writeup TEXT NOT NULL);

INSERT INTO sets VALUES ('KTS', 'Kestrel Tides'), ('KTR', 'Kestrel Return'), ('HVN', 'Hollow Vane');

INSERT INTO cards (mvid, name, setcode, number, rarity, type, manacost, cmc, colors, colorid, text, legal, prodmana, thumb, art) VALUES
 (1001, 'Plains', 'KTS', '250', 'L', 'Basic Land — Plains', '', 0, '', 'W', '({T}: Add {W}.)', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 'W', 'thumb/KTS/1001.jpg', 'art/KTS/1001.jpg'),
 (1002, 'Island', 'KTS', '251', 'L', 'Basic Land — Island', '', 0, '', 'U', '({T}: Add {U}.)', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 'U', 'thumb/KTS/1002.jpg', 'art/KTS/1002.jpg'),
 (1003, 'Swamp', 'KTS', '252', 'L', 'Basic Land — Swamp', '', 0, '', 'B', '({T}: Add {B}.)', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 'B', 'thumb/KTS/1003.jpg', 'art/KTS/1003.jpg'),
 (1004, 'Mountain', 'KTS', '253', 'L', 'Basic Land — Mountain', '', 0, '', 'R', '({T}: Add {R}.)', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 'R', 'thumb/KTS/1004.jpg', 'art/KTS/1004.jpg'),
 (1005, 'Forest', 'KTS', '254', 'L', 'Basic Land — Forest', '', 0, '', 'G', '({T}: Add {G}.)', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 'G', 'thumb/KTS/1005.jpg', 'art/KTS/1005.jpg'),
 (1006, 'Forest', 'HVN', '260', 'L', 'Basic Land — Forest', '', 0, '', 'G', '({T}: Add {G}.)', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 'G', 'thumb/HVN/1006.jpg', 'art/HVN/1006.jpg');

INSERT INTO cards (mvid, name, setcode, number, rarity, type, power, toughness, manacost, cmc, colors, colorid, text, layout, othermvid, side, legal, content, draft, moneyrare, prodmana, thumb, thumbmd5, art, artmd5, reverse, reversemd5) VALUES
 (1010, 'Thornback Wolf', 'KTS', '101', 'C', 'Creature — Wolf', '3', '2', '{2}{G}', 3, 'G', 'G', 'Trample', 'normal', 0, '', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 0, 3, 0, '', 'thumb/KTS/1010.jpg', '', 'art/KTS/1010.jpg', '', '', ''),
 (1011, 'Quicksilver Rebuke', 'KTS', '45', 'U', 'Instant', '', '', '{1}{U}', 2, 'U', 'U', 'Counter target spell.', 'normal', 0, '', 'standard,modern,extended,edh,legacy,pioneer,historic', 0, 4, 0, '', 'thumb/KTS/1011.jpg', '', 'art/KTS/1011.jpg', '', '', ''),
 (1012, 'Ember Rain', 'KTS', '130', 'R', 'Sorcery', '', '', '{2}{R}{R}', 4, 'R', 'R', 'Ember Rain deals 4 damage to each creature.', 'normal', 0, '', 'modern,extended,edh,legacy', 0, 4, 1, '', 'thumb/KTS/1012.jpg', '', 'art/KTS/1012.jpg', '', '', ''),
 (1013, 'Clockwork Lantern', 'KTS', '210', 'U', 'Artifact', '', '', '{3}', 3, '', '', '{T}: Add one mana of any color.', 'normal', 0, '', 'standard,modern,extended,edh,legacy,pioneer,historic', 0, 2, 0, 'A', 'thumb/KTS/1013.jpg', '', 'art/KTS/1013.jpg', '', '', ''),
 (1014, 'Veiled Sanctum', 'KTR', '12', 'R', 'Enchantment', '', '', '{1}{W}{W}', 3, 'W', 'W', 'Creatures you control get +1/+1.', 'normal', 0, '', 'standard,modern,extended,edh,legacy,pioneer,historic', 0, 3, 0, '', 'thumb/KTR/1014.jpg', '', 'art/KTR/1014.jpg', '', '', ''),
 (1015, 'Mira, Storm Oracle', 'KTR', '150', 'M', 'Legendary Planeswalker — Mira', '', '', '{2}{U}{R}', 4, 'UR', 'UR', '+1: Draw a card. -3: Mira deals 3 damage to any target.', 'normal', 0, '', 'standard,modern,extended,edh,legacy,pioneer,historic', 0, 5, 1, '', 'thumb/KTR/1015.jpg', '', 'art/KTR/1015.jpg', '', '', ''),
 (1016, 'Kindle // Quench', 'KTR', '160', 'U', 'Instant // Instant', '', '', '{R} // {U}', 2, 'UR', 'UR', 'Kindle deals 2 damage to any target. // Counter target spell unless its controller pays {2}.', 'split', 0, '', 'modern,extended,edh,legacy', 0, 3, 0, '', 'thumb/KTR/1016.jpg', '', 'art/KTR/1016.jpg', '', '', ''),
 (1017, 'Moonlit Trapper', 'KTR', '180a', 'U', 'Creature — Human Werewolf', '2', '2', '{1}{G}', 2, 'G', 'G', 'At the beginning of each upkeep, if no spells were cast last turn, transform Moonlit Trapper.', 'transform', 1018, 'day', 'standard,modern,extended,edh,legacy,pioneer,historic', 0, 3, 0, '', 'thumb/KTR/1017.jpg', '', 'art/KTR/1017.jpg', '', 'thumb/KTR/1018.jpg', ''),
 (1018, 'Moonlit Ravager', 'KTR', '180b', 'U', 'Creature — Werewolf', '4', '4', '', 2, 'G', 'G', 'At the beginning of each upkeep, if a player cast two or more spells last turn, transform Moonlit Ravager.', 'transform', 1017, 'night', 'standard,modern,extended,edh,legacy,pioneer,historic', 0, 3, 0, '', 'thumb/KTR/1018.jpg', '', 'art/KTR/1018.jpg', '', 'thumb/KTR/1017.jpg', ''),
 (1019, 'Tidewater Grotto', 'KTR', '240', 'R', 'Land', '', '', '', 0, '', 'UR', '{T}: Add {U} or {R}.', 'normal', 0, '', 'standard,modern,extended,edh,legacy,pioneer,historic', 0, 2, 1, 'UR', 'thumb/KTR/1019.jpg', '', 'art/KTR/1019.jpg', '', '', ''),
 (1020, 'Gloomfen Reveler', 'HVN', '190', 'U', 'Creature — Zombie Warrior', '2', '3', '{1}{B}{G}', 3, 'BG', 'BG', 'Deathtouch', 'normal', 0, '', 'modern,extended,edh,legacy,pauper', 0, 3, 0, '', 'thumb/HVN/1020.jpg', '', 'art/HVN/1020.jpg', '', '', ''),
 (1021, 'Grim Offering', 'HVN', '80', 'C', 'Sorcery', '', '', '{B}', 1, 'B', 'B', 'As an additional cost, sacrifice a creature. Draw two cards.', 'normal', 0, '', 'modern,extended,edh,legacy,pauper', 1, 2, 0, '', 'thumb/HVN/1021.jpg', '', 'art/HVN/1021.jpg', '', '', ''),
 (1022, 'Thornback Wolf', 'HVN', '120', 'C', 'Creature — Wolf', '3', '2', '{2}{G}', 3, 'G', 'G', 'Trample', 'normal', 0, '', 'standard,modern,extended,edh,legacy,pauper,pioneer,historic', 0, 3, 0, '', 'thumb/HVN/1022.jpg', '', 'art/HVN/1022.jpg', '', '', '');

INSERT INTO draft VALUES (1012, 4, 'Staff', 'Clears the board; build around it.');
